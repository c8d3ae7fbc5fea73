/*
 * Maps records read from an external source (AccessDepartment, AccessEmployee and AccessPunches
 * objects) onto Department, Employee and Punches entities and writes them through the static
 * DBHelper. The public entry points take a List<object> and choose a path by the runtime type name
 * of its first element. CreateEntity runs a full reconcile: it loads every database row, matches
 * rows by department code or employee pin, updates matches, inserts unmatched input and, unless
 * onlyAddOrUpdate is set, deletes rows absent from the input. The other paths look up each input
 * record by code or pin, either one query per record or, when batch is set, against the two cached
 * list fields. The Clear methods issue raw delete statements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BelviFen.Entities.HR;
using BelviFen.Entities.Terminals;
using BelviFen.AccessDataClass;

namespace BelviFen.AccessDataSync
{
    /// <summary>
    /// Syncs a HR Master dbf data to SQL Server database
    /// </summary>
    public class AccessSyncData
    {
        /// <summary>
        /// Cache of all employees, reloaded only at the start of the batch branches of
        /// AddNewEmployees2, AddNewEmployees and AddNewPunches. Entities inserted during a call are
        /// not added to it, so two input records with the same pin in one batch both end up in the
        /// insert list.
        /// </summary>
        List<Employee> employeeList = new List<Employee>();
        /// <summary>
        /// Cache of all departments, reloaded only at the start of the batch branches of
        /// AddNewEmployees2, AddNewDepartmens and AddNewEmployees. UpdateDepartmens and
        /// DeleteDepartmens take a parameter of the same name that hides this field.
        /// </summary>
        List<Department> departmentList = new List<Department>();

        /// <summary>
        /// Constructor
        /// set dbf folder path
        /// </summary>
        /// <param name="connectString">Dbf folder path</param>
        public AccessSyncData(string connectString)
        {
            // The connect string is stored on DBHelper before GetInstance is called, so it is
            // already set when the instance is requested.
            DBHelper.ConnectString = connectString;
            DBHelper.GetInstance();
        }

        public AccessSyncData()
        {
            // Uses whatever ConnectString DBHelper already holds.
            DBHelper.GetInstance();
        }

        public int ClearAllData()
        {
            return 0;
        }

        /// <summary>
        /// Syncs with the specified departments.
        /// </summary>
        /// <param name="accessDepartments">The departments.</param>
        /// <param name="onlyAddOrUpdate">if set to <c>true</c> [only add or update].</param>
        private void SyncWith(Dictionary<int, AccessDepartment> accessDepartments, bool onlyAddOrUpdate)
        {
            // Full reconcile keyed on dept_code. For example, with database codes 1 and 2 and
            // input codes 2 and 3: 2 is updated, 3 is inserted, and 1 is deleted unless
            // onlyAddOrUpdate is true. The method sets the Old flag on the caller's
            // AccessDepartment objects. Passing the same objects a second time therefore inserts
            // nothing for them.
            List<Department> dbDepartments = this.GetAllDepartment();

            //To be deleted
            List<object> toDelete = new List<object>();
            //To be Newly Insert
            List<object> toInsert = new List<object>();
            //To be Updated
            List<object> toUpdate = new List<object>();

            // The default company is the first Company the helper returns. Every department
            // touched here is attached to it.
            Company defaultCompany = this.getDefaultCompany();

            if (defaultCompany == null)
            {
                // Thrown before any write, so a database without a company is left unchanged.
                throw new InvalidOperationException();
            }


            foreach (Department dbDepartment in dbDepartments)
            {
                // Matching uses the raw dept_code on both sides. No parent lookup happens here.
                if (accessDepartments.ContainsKey(dbDepartment.dept_code))
                {
                    AccessDepartment accessDepartment = accessDepartments[dbDepartment.dept_code];

                    dbDepartment.dept_name = accessDepartment.dept_name;
                    // The parent code is copied as given. AddNewDepartmens and UpdateDepartmens
                    // instead store the parent's id when the parent exists.
                    dbDepartment.dept_parentcode = accessDepartment.dept_parentcode;
                    // Matched departments are moved to the default company even if they belonged
                    // to another one.
                    dbDepartment.company = defaultCompany;
                    toUpdate.Add(dbDepartment);
                    // Marks the input as already present, so the insert loop below skips it.
                    accessDepartment.Old = true;
                }
                else if (!onlyAddOrUpdate)
                    toDelete.Add(dbDepartment);
            }

            // Only input that matched no database department reaches this insert step.
            foreach (AccessDepartment accessDepart in accessDepartments.Values)
                if (!accessDepart.Old)
                    toInsert.Add(new Department
                    {
                        dept_code = accessDepart.dept_code,
                        dept_parentcode = accessDepart.dept_parentcode,
                        dept_name = accessDepart.dept_name,
                        company = defaultCompany,
                        dept_operationmode = 0
                    });


            // The three batches run in the order insert, update, delete. Their results are not
            // checked, so this method reports nothing back.
            DBHelper.BatchAddEntity(toInsert);

            DBHelper.BatchUpdateEntity(toUpdate);



            // In add-or-update mode toDelete is also left empty by the loop above, so nothing
            // could be deleted either way.
            if (!onlyAddOrUpdate)
                DBHelper.BatchDeleteEntity(toDelete);
        }

        /// <summary>
        /// Syncs with the specified employees, only Available in the Local db.
        /// </summary>
        /// <param name="accessEmployees">The employees.</param>
        /// <param name="onlyAddOrUpdate">if set to <c>true</c> only add or update records in local db.</param>
        private void SyncWith(Dictionary<int, AccessEmployee> accessEmployees, bool onlyAddOrUpdate)
        {
            // Full reconcile of employees keyed on the numeric pin. Input keys are int, while
            // database pins are strings that get parsed.
            List<Employee> dbEmployees = this.GetAllEmployee();

            // Department lookup by dept_code. Dictionary.Add throws ArgumentException if two
            // database departments share a code.
            Dictionary<int, Department> dbDepartments = new Dictionary<int, Department>();

            //To be deleted
            List<object> toDelete = new List<object>();
            //To be Newly Insert
            List<object> toInsert = new List<object>();
            //To be Updated
            List<object> toUpdate = new List<object>();
            List<Department> dbDepartList = this.GetAllDepartment();

            foreach (Department dbDepartment in dbDepartList)
            {
                dbDepartments.Add(dbDepartment.dept_code, dbDepartment);
            }

            foreach (Employee dbEmployee in dbEmployees)
            {
                int Ianatwork = -1;
                // TryParse overwrites the -1 with 0 when the stored pin is not numeric. Such an
                // employee then matches an input employee whose pin is 0.
                int.TryParse(dbEmployee.emp_pin, out Ianatwork);
                // The parse lets differently formatted pins match. A stored "0042" parses to 42,
                // matches input pin 42, and is rewritten below as "42".
                if (accessEmployees.ContainsKey(Ianatwork))
                {
                    AccessEmployee accessEmployee = accessEmployees[Ianatwork];

                    // Old is set before the department check. An employee whose department cannot
                    // be resolved is therefore neither updated nor inserted.
                    accessEmployee.Old = true;

                    // An unknown department code falls back to the first database department. The
                    // result is null only when there are no departments at all.
                    dbEmployee.department = dbDepartments.ContainsKey(accessEmployee.emp_dept) ? dbDepartments[accessEmployee.emp_dept] : dbDepartList.FirstOrDefault();

                    if (dbEmployee.department == null)
                    {
                        // Skips the update. In full mode this employee is also not deleted,
                        // because it was matched.
                        continue;
                    }

                    dbEmployee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    dbEmployee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    dbEmployee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    // The hire date is truncated to midnight. The insert below does the same.
                    dbEmployee.emp_hiredate = accessEmployee.emp_hiredate.Date;
                    dbEmployee.emp_pin = accessEmployee.emp_pin.ToString();
                    toUpdate.Add(dbEmployee);
                }
                else if (!onlyAddOrUpdate)
                    toDelete.Add(dbEmployee);
            }

            // Inserts input employees with no numeric-pin match. Without any department, each of
            // them is silently dropped.
            foreach (AccessEmployee accessEmployee in accessEmployees.Values)
                if (!accessEmployee.Old)
                {
                    // Uses the same first-department fallback as the update path.
                    Department dept = dbDepartments.ContainsKey(accessEmployee.emp_dept) ? dbDepartments[accessEmployee.emp_dept] : dbDepartList.FirstOrDefault();
                    if (dept != null)
                        toInsert.Add(new Employee
                        {
                            emp_operationmode = 0,
                            emp_Name = new EmployeeName
                            {

                                emp_firstname = accessEmployee.emp_firstname,
                                emp_lastname = accessEmployee.emp_lastname

                            },
                            emp_cardNumber = accessEmployee.emp_cardNumber,

                            emp_hiredate = accessEmployee.emp_hiredate.Date,

                            emp_pin = accessEmployee.emp_pin.ToString(),
                            department = dept
                        });

                }


            DBHelper.BatchAddEntity(toInsert);

            DBHelper.BatchUpdateEntity(toUpdate);


            // Deletion covers database employees whose pin matched no input key, including those
            // whose pin did not parse.
            if (!onlyAddOrUpdate)
                DBHelper.BatchDeleteEntity(toDelete);
        }

        /// <summary>
        /// Syncs the punches.
        /// </summary>
        /// <param name="accessPunches">The punches.</param>
        /// <param name="onlyAddOrUpdate">if set to <c>true</c> [only add or update].</param>
        private void SyncPunches(List<object> accessPunches, bool onlyAddOrUpdate)
        {
            // Employees are keyed by their stored pin string. Add throws if two employees share a
            // pin string or if a pin is null.
            Dictionary<string, Employee> dbEmployees = new Dictionary<string, Employee>();
            //To be Newly Insert
            List<object> toInsert = new List<object>();

            List<Employee> dbEmployeeList = this.GetAllEmployee();
            foreach (Employee dbEmployee in dbEmployeeList)
            {
                // Keys are the stored text. A punch is therefore matched only when the stored pin
                // is exactly the input pin's ToString.
                dbEmployees.Add(dbEmployee.emp_pin, dbEmployee);
            }


            foreach (object rowData in accessPunches)
            {
                // Items that are not AccessPunches are skipped rather than rejected.
                AccessPunches accessPunch = rowData as AccessPunches;
                if (accessPunch != null)
                {
                    // No parse happens here, unlike the employee sync. Input 42 matches a stored
                    // "42" but not a stored "0042".
                    string UserId = accessPunch.emp_pin.ToString();

                    // Punches for unknown pins are dropped without notice.
                    if (dbEmployees.ContainsKey(UserId))
                    {
                        // Every new punch gets punch_type "0". Duplicate punches are not checked,
                        // so running add-only mode twice stores them twice.
                        toInsert.Add(new Punches
                        {
                            employee = dbEmployees[UserId],
                            punch_time = accessPunch.punch_time,
                            workstate = accessPunch.punch_state,
                            workcode = accessPunch.workcode,
                            punch_type = "0"
                        });
                    }
                }
            }

            // In full mode the whole att_punches table is emptied just before the insert. The
            // table then holds only the matched punches from this input.
            if (!onlyAddOrUpdate)
                DBHelper.CreateSQLQuery("delete from att_punches", null);

            DBHelper.BatchAddEntity(toInsert);
        }


        /// <summary>
        /// Creates the entity.
        /// </summary>
        /// <param name="entityList">The entity list.</param>
        /// <param name="batch">if set to <c>true</c> [batch].</param>
        /// <param name="onlyAddOrUpdate">if set to <c>true</c> [only add or update].</param>
        /// <returns></returns>
        public int CreateEntity(List<object> entityList, bool batch = false, bool onlyAddOrUpdate = true)
        {
            // Returns -1 for a null or empty list or an unrecognised first element, and 0
            // otherwise. The 0 comes regardless of what the database calls did. The batch argument
            // does not affect this path.
            int ret = -1;
            if (entityList != null && entityList.Count > 0)
            {
                // Only the first element's simple type name decides the branch. Later elements of
                // another type are skipped by the as-casts below.
                if (entityList[0].GetType().Name == typeof(AccessDepartment).Name)
                {
                    Dictionary<int, AccessDepartment> dictionary = new Dictionary<int, AccessDepartment>();
                    foreach (object data in entityList)
                    {
                        AccessDepartment department = data as AccessDepartment;
                        if (department != null)
                            dictionary.Add(department.dept_code, department);
                    }

                    this.SyncWith(dictionary, onlyAddOrUpdate);
                    ret = 0;
                }
                else if (entityList[0].GetType().Name == typeof(AccessEmployee).Name)
                {
                    Dictionary<int, AccessEmployee> dictionary = new Dictionary<int, AccessEmployee>();
                    foreach (object data in entityList)
                    {
                        AccessEmployee employee = data as AccessEmployee;
                        if (employee != null)
                            dictionary.Add(employee.emp_pin, employee);
                    }

                    this.SyncWith(dictionary, onlyAddOrUpdate);
                    ret = 0;
                }
                else if (entityList[0].GetType().Name == typeof(AccessPunches).Name)
                {
                    // The raw list is passed on. SyncPunches does its own filtering by type.
                    this.SyncPunches(entityList, onlyAddOrUpdate);
                    ret = 0;
                }
            }

            return ret;

        }


        /// <summary>
        /// Updates the entity.
        /// </summary>
        /// <param name="entityList">The entity list.</param>
        /// <param name="batch">if set to <c>true</c> [batch].</param>
        /// <returns></returns>
        public int UpdateEntity(List<object> entityList, bool batch = false)
        {
            // Returns -1 for an empty list or for punches, which have no update path. Otherwise it
            // returns the result of the helper it calls.
            int ret = -1;
            if (entityList.Count > 0)
            {
                if (entityList[0].GetType().Name == typeof(AccessDepartment).Name)
                {
                    // UpdateDepartmens also inserts departments it cannot find, so this is an
                    // upsert.
                    ret = this.UpdateDepartmens(entityList, batch);
                }
                else if (entityList[0].GetType().Name == typeof(AccessEmployee).Name)
                {
                    // This path copies only name, card number, hire date, pin and department.
                    // UpdateEntity2 copies the full field set.
                    ret = this.UpdateEmployees(entityList, batch);
                }
            }
            return ret;

        }

        /// <summary>
        /// Deletes the entity.
        /// </summary>
        /// <param name="entityList">The entity list.</param>
        /// <param name="batch">if set to <c>true</c> [batch].</param>
        /// <returns></returns>
        public int DeleteEntity(List<object> entityList, bool batch = false)
        {
            // Returns -1 when the list is empty, holds punches, or none of the records exist in
            // the database.
            int ret = -1;
            if (entityList.Count > 0)
            {
                if (entityList[0].GetType().Name == typeof(AccessDepartment).Name)
                {
                    ret = this.DeleteDepartmens(entityList, batch);
                }
                else if (entityList[0].GetType().Name == typeof(AccessEmployee).Name)
                {
                    ret = this.DeleteEmployees(entityList, batch);
                }
            }
            return ret;

        }

        public int ClearAttLog()
        {
            // Returns whatever DBHelper.CreateSQLQuery reports for the delete.
            int ret = -1;
            string string_sql = " delete from att_punches";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            return ret;
        }

        public int ClearEmployee()
        {
            // Punches are cleared first, then the other attendance tables, and hr_employee is
            // deleted last. Each result overwrites ret, so only the final hr_employee delete is
            // reported.
            int ret = this.ClearAttLog();
            string string_sql = " delete from att_day_details ";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            string_sql = " delete from att_day_summary ";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            string_sql = " delete from att_exceptionassign";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            string_sql = " delete from att_employee_shift ";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            string_sql = " delete from att_employee_temp_shift";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            string_sql = " delete from hr_employee";
            ret = DBHelper.CreateSQLQuery(string_sql, null);

            return ret;
        }

        public int ClearDepartment()
        {
            // The HQL keeps every department flagged defaultDepartment = 1. Everything else is
            // deleted.
            string string_hql = " from Department d where d.defaultDepartment <> 1";
            List<Department> departments = new List<Department>(DBHelper.GetEntities<Department>(string_hql, null));

            //To be deleted
            List<object> toDelete = new List<object>();

            foreach (Department dbDepartment in departments)
            {
                toDelete.Add(dbDepartment);
            }

            // Returns 1 if the batch delete reports success and -1 otherwise.
            return DBHelper.BatchDeleteEntity(toDelete) ? 1 : -1;
        }


        /// <summary>
        /// Adds the NEW employee.
        /// </summary>
        /// <param name="empList">The emp list.</param>
        /// <returns></returns>
        public int AddNewEmployees2(List<object> empList, bool batch)
        {
            // Adds employees with the full field set. Pins that already exist are updated in place
            // instead.
            int result = -1;

            List<object> toInsert = new List<object>();

            Employee employee = null;
            // In batch mode both caches are loaded once. Otherwise each record costs one or two
            // single-row queries.
            if (batch)
            {
                departmentList = GetAllDepartment();
                employeeList = GetAllEmployee();
            }
            // The foreach casts each element to AccessEmployee. Any other element type throws
            // InvalidCastException.
            foreach (AccessEmployee accessEmployee in empList)
            {
                Employee newEmployee = new Employee
                {
                    emp_operationmode = 0,
                    emp_Name = new EmployeeName()
                };
                Department department = null;
                if (batch)
                {
                    // Compares stored pin text with the input pin's ToString. A stored "0042" does
                    // not match input 42 in batch mode.
                    employee = employeeList.Find(aemp => aemp.emp_pin == accessEmployee.emp_pin.ToString());
                }
                else
                {
                    // GetEmpByPin parses the text back to int for the query.
                    employee = GetEmpByPin(accessEmployee.emp_pin.ToString());
                }
                if (employee != null)
                {
                    // An existing employee keeps its department. Only the copied fields change.
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    employee.emp_hiredate = accessEmployee.emp_hiredate.Date;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();

                    employee.emp_gender = accessEmployee.emp_gender;
                    employee.emp_email = accessEmployee.emp_email;
                    employee.emp_title = accessEmployee.emp_title;
                    employee.emp_birthday = accessEmployee.emp_birthday;
                    employee.emp_phone = accessEmployee.emp_phone;
                    employee.emp_address = accessEmployee.emp_address;
                    employee.emp_firedate = accessEmployee.emp_firedate;
                    employee.emp_country = accessEmployee.emp_country;
                    employee.emp_city = accessEmployee.emp_city;
                    employee.emp_privilege = accessEmployee.emp_privilege;
                    employee.emp_photo = accessEmployee.emp_photo;
                    employee.emp_emergencyphone1 = accessEmployee.emp_emergencyphone1;
                    employee.emp_emergencyphone2 = accessEmployee.emp_emergencyphone2;
                    employee.emp_emergencyname = accessEmployee.emp_emergencyname;
                    employee.emp_emergencyaddress = accessEmployee.emp_emergencyaddress;

                    employee.emp_state = accessEmployee.emp_state;
                    employee.emp_postal = accessEmployee.emp_postal;
                    employee.emp_fax = accessEmployee.emp_fax;
                    // This update is written immediately, even in batch mode. Its result is later
                    // overwritten by the insert result.
                    result = DBHelper.UpdateEntity(employee, null) ? 1 : -1;
                }
                else
                {
                    if (batch)
                    {
                        // An unknown department leaves the new employee without a department.
                        // There is no first-department fallback here, unlike the sync path.
                        department = departmentList.Find(dept => dept.dept_code == accessEmployee.emp_dept);
                    }
                    else
                    {
                        department = GetDepartmentByCode(accessEmployee.emp_dept.ToString());
                    }
                    if (department != null)
                    {
                        newEmployee.department = department;
                    }

                    newEmployee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    newEmployee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    newEmployee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    // Unlike the update branch, the time part of the hire date is kept here.
                    newEmployee.emp_hiredate = accessEmployee.emp_hiredate;
                    newEmployee.emp_pin = accessEmployee.emp_pin.ToString();
                    newEmployee.emp_gender = accessEmployee.emp_gender;
                    newEmployee.emp_email = accessEmployee.emp_email;
                    newEmployee.emp_title = accessEmployee.emp_title;
                    newEmployee.emp_birthday = accessEmployee.emp_birthday;
                    newEmployee.emp_phone = accessEmployee.emp_phone;
                    newEmployee.emp_address = accessEmployee.emp_address;
                    newEmployee.emp_firedate = accessEmployee.emp_firedate;
                    newEmployee.emp_country = accessEmployee.emp_country;
                    newEmployee.emp_city = accessEmployee.emp_city;
                    newEmployee.emp_privilege = accessEmployee.emp_privilege;
                    newEmployee.emp_photo = accessEmployee.emp_photo;
                    newEmployee.emp_emergencyphone1 = accessEmployee.emp_emergencyphone1;
                    newEmployee.emp_emergencyphone2 = accessEmployee.emp_emergencyphone2;
                    newEmployee.emp_emergencyname = accessEmployee.emp_emergencyname;
                    newEmployee.emp_emergencyaddress = accessEmployee.emp_emergencyaddress;
                    newEmployee.emp_state = accessEmployee.emp_state;
                    newEmployee.emp_postal = accessEmployee.emp_postal;
                    newEmployee.emp_fax = accessEmployee.emp_fax;
                    toInsert.Add(newEmployee);
                }
            }
            // BatchAddEntity runs even when the list is empty. Its result alone is returned, so
            // failed updates above are not reported.
            result = DBHelper.BatchAddEntity(toInsert) ? 1 : -1;

            return result;
        }

        /// <summary>
        /// Updates the employees.
        /// </summary>
        /// <param name="employeeList">The employee list.</param>
        /// <returns></returns>
        public int UpdateEmployees2(List<object> employeeList, bool batch)
        {
            // Upsert of employees with the full field set. The batch flag only chooses immediate
            // writes or grouped writes. Lookups are always one query per record.
            int result = -1;

            List<object> toUpdate = new List<object>();
            List<object> toAdd = new List<object>();
            foreach (AccessEmployee accessEmployee in employeeList)
            {
                // The lookup uses old_emp_pin whenever it differs, which is the same as always
                // using old_emp_pin. This is how a pin change works: with old pin 17 and new pin
                // 25, employee 17 is found and its pin rewritten to "25".
                int emp_pin = accessEmployee.emp_pin;
                if (accessEmployee.old_emp_pin != emp_pin)
                {
                    emp_pin = accessEmployee.old_emp_pin;
                }
                Employee employee = GetEmpByPin(emp_pin.ToString());
                // The department is looked up by the new code. When it is not found, an existing
                // employee keeps its department.
                Department department = GetDepartmentByCode(accessEmployee.emp_dept.ToString());
                if (employee != null)
                {
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    employee.emp_hiredate = accessEmployee.emp_hiredate.Date;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();

                    employee.emp_gender = accessEmployee.emp_gender;
                    employee.emp_email = accessEmployee.emp_email;
                    employee.emp_title = accessEmployee.emp_title;
                    employee.emp_birthday = accessEmployee.emp_birthday;
                    employee.emp_phone = accessEmployee.emp_phone;
                    employee.emp_address = accessEmployee.emp_address;
                    employee.emp_firedate = accessEmployee.emp_firedate;
                    employee.emp_country = accessEmployee.emp_country;
                    employee.emp_city = accessEmployee.emp_city;
                    employee.emp_privilege = accessEmployee.emp_privilege;
                    employee.emp_photo = accessEmployee.emp_photo;
                    employee.emp_emergencyphone1 = accessEmployee.emp_emergencyphone1;
                    employee.emp_emergencyphone2 = accessEmployee.emp_emergencyphone2;
                    employee.emp_emergencyname = accessEmployee.emp_emergencyname;
                    employee.emp_emergencyaddress = accessEmployee.emp_emergencyaddress;
                    employee.emp_state = accessEmployee.emp_state;
                    employee.emp_postal = accessEmployee.emp_postal;
                    employee.emp_fax = accessEmployee.emp_fax;

                    if (department != null)
                    {
                        employee.department = department;
                    }

                    if (batch)
                    {
                        toUpdate.Add(employee);
                    }
                    else
                    {
                        // Outside batch mode the result reflects only the last record written.
                        result = DBHelper.UpdateEntity(employee, null) ? 1 : -1;
                    }
                }
                else
                {
                    // No employee holds the old pin, so a new one is created under the new pin.
                    employee = new Employee
                    {
                        emp_operationmode = 0,
                        emp_Name = new EmployeeName()
                    };
                    if (department != null)
                    {
                        employee.department = department;
                    }
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    // The time part of the hire date is kept on insert, while the update branch
                    // truncates it.
                    employee.emp_hiredate = accessEmployee.emp_hiredate;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();
                    employee.emp_gender = accessEmployee.emp_gender;
                    employee.emp_email = accessEmployee.emp_email;
                    employee.emp_title = accessEmployee.emp_title;
                    employee.emp_birthday = accessEmployee.emp_birthday;
                    employee.emp_phone = accessEmployee.emp_phone;
                    employee.emp_address = accessEmployee.emp_address;
                    employee.emp_firedate = accessEmployee.emp_firedate;
                    employee.emp_country = accessEmployee.emp_country;
                    employee.emp_city = accessEmployee.emp_city;
                    employee.emp_privilege = accessEmployee.emp_privilege;
                    employee.emp_photo = accessEmployee.emp_photo;
                    employee.emp_emergencyphone1 = accessEmployee.emp_emergencyphone1;
                    employee.emp_emergencyphone2 = accessEmployee.emp_emergencyphone2;
                    employee.emp_emergencyname = accessEmployee.emp_emergencyname;
                    employee.emp_emergencyaddress = accessEmployee.emp_emergencyaddress;
                    employee.emp_state = accessEmployee.emp_state;
                    employee.emp_postal = accessEmployee.emp_postal;
                    employee.emp_fax = accessEmployee.emp_fax;

                    if (batch)
                    {
                        toAdd.Add(employee);
                    }
                    else
                    {
                        result = DBHelper.AddEntity(employee) ? 1 : -1;
                    }
                }
            }
            // If both lists are non-empty, the insert result overwrites the update result. An
            // empty input list returns -1.
            if (toUpdate.Count > 0)
            {
                result = DBHelper.BatchUpdateEntity(toUpdate) ? 1 : -1;
            }
            if (toAdd.Count > 0)
            {
                result = DBHelper.BatchAddEntity(toAdd) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// Creates the entity2.
        /// </summary>
        /// <param name="entityList">The entity list.</param>
        /// <param name="batch">if set to <c>true</c> [batch].</param>
        /// <returns></returns>
        public int CreateEntity2(List<object> entityList, bool batch = false)
        {
            // Returns -1 for an empty list or an unrecognised type. Otherwise it returns the 1/-1
            // of the add helper.
            int ret = -1;
            if (entityList.Count > 0)
            {
                if (entityList[0].GetType().Name == typeof(AccessDepartment).Name)
                {
                    // Both add helpers also update records that already exist.
                    ret = AddNewDepartmens(entityList, batch);
                }
                else if (entityList[0].GetType().Name == typeof(AccessEmployee).Name)
                {
                    ret = AddNewEmployees2(entityList, batch);
                }
                else if (entityList[0].GetType().Name == typeof(AccessPunches).Name)
                {
                    // Punches are only appended here. Nothing is deleted first, unlike
                    // CreateEntity in full mode.
                    ret = AddNewPunches(entityList, batch);
                }
            }
            return ret;
        }

        /// <summary>
        /// Updates the entity2.
        /// </summary>
        /// <param name="entityList">The entity list.</param>
        /// <param name="batch">if set to <c>true</c> [batch].</param>
        /// <returns></returns>
        public int UpdateEntity2(List<object> entityList, bool batch = false)
        {
            int ret = -1;
            if (entityList.Count > 0)
            {
                if (entityList[0].GetType().Name == typeof(AccessDepartment).Name)
                {
                    // Same department path as UpdateEntity. Only the employee path differs.
                    ret = this.UpdateDepartmens(entityList, batch);
                }
                else if (entityList[0].GetType().Name == typeof(AccessEmployee).Name)
                {
                    ret = this.UpdateEmployees2(entityList, batch);
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds the NEW departmens.
        /// </summary>
        /// <param name="deptList">The department list.</param>
        /// <returns></returns>
        private int AddNewDepartmens(List<object> deptList, bool batch)
        {
            // Adds departments, updating those whose code already exists. The default company is
            // loaded once and may be null.
            int result = -1;

            List<object> toInsert = new List<object>();

            Department department = null;
            Department dParDept = null;
            Company defaultCompany = getDefaultCompany();
            if (batch)
            {
                departmentList = GetAllDepartment();
            }
            foreach (AccessDepartment accessDept in deptList)
            {
                Department newDepart = new Department
                {
                    dept_operationmode = 0,
                    company = defaultCompany
                };
                if (batch)
                {
                    // The parent is looked up by its code in the cache. Departments added earlier
                    // in this same call are not in it.
                    department = departmentList.Find(dept => dept.dept_code == accessDept.dept_code);
                    dParDept = departmentList.Find(dept => dept.dept_code == accessDept.dept_parentcode);
                }
                else
                {
                    department = GetDepartmentByCode(accessDept.dept_code.ToString());
                    // The parent code is resolved by a separate query, whether or not the
                    // department itself exists.
                    dParDept = GetDepartmentByCode(accessDept.dept_parentcode.ToString());
                }

                if (department != null)
                {
                    // Reassigns the same code that was used to find the department.
                    department.dept_code = accessDept.dept_code;
                    department.dept_name = accessDept.dept_name;

                    // When the parent exists, dept_parentcode holds the parent's id rather than
                    // its code. For example, parent code 5 with id 12 is stored as 12, while an
                    // unknown parent code 9 is stored as 9.
                    if (dParDept == null)
                    {
                        department.dept_parentcode = accessDept.dept_parentcode;
                    }
                    else
                    {
                        // The update branch leaves the department's company untouched.
                        department.dept_parentcode = dParDept.id;
                    }

                    // Written immediately even in batch mode, and overwritten by the insert result
                    // below.
                    result = DBHelper.UpdateEntity(department, null) ? 1 : -1;
                }
                else
                {
                    newDepart.dept_code = accessDept.dept_code;
                    newDepart.dept_name = accessDept.dept_name;

                    if (dParDept == null)
                    {
                        newDepart.dept_parentcode = accessDept.dept_parentcode;
                    }
                    else
                    {
                        newDepart.dept_parentcode = dParDept.id;
                    }

                    // New departments are inserted together after the loop. A new parent in the
                    // same input is therefore not yet found, and its raw code is stored.
                    toInsert.Add(newDepart);
                }
            }

            // Only the batch insert outcome is returned, even when the list is empty.
            result = DBHelper.BatchAddEntity(toInsert) ? 1 : -1;

            return result;
        }

        /// <summary>
        /// Updates the departmens.
        /// </summary>
        /// <param name="departmentList">The department list.</param>
        /// <returns></returns>
        private int UpdateDepartmens(List<object> departmentList, bool batch)
        {
            // Upsert of departments. The batch flag only decides whether writes are grouped.
            // Lookups are always one query per record.
            int result = -1;

            List<object> toUpdate = new List<object>();
            List<object> toAdd = new List<object>();
            foreach (AccessDepartment accessDepart in departmentList)
            {
                int deptCode = accessDepart.dept_code;
                // A renamed code is found under old_dept_code. With old code 4 and new code 7,
                // department 4 is found and recoded to 7.
                if (accessDepart.old_dept_code != accessDepart.dept_code)
                {
                    deptCode = accessDepart.old_dept_code;
                }
                Department department = GetDepartmentByCode(deptCode.ToString());
                // The parent is resolved by the new parent code, using the same id-or-raw-code
                // rule as AddNewDepartmens.
                Department parentDepartment = GetDepartmentByCode(accessDepart.dept_parentcode.ToString());
                if (department != null)
                {
                    department.dept_code = accessDepart.dept_code;
                    department.dept_name = accessDepart.dept_name;
                    if (parentDepartment == null)
                    {
                        department.dept_parentcode = accessDepart.dept_parentcode;
                    }
                    else
                    {
                        department.dept_parentcode = parentDepartment.id;
                    }
                    if (batch)
                    {
                        toUpdate.Add(department);
                    }
                    else
                    {
                        result = DBHelper.UpdateEntity(department, null) ? 1 : -1;
                    }
                }
                else
                {
                    department = new Department
                    {
                        dept_operationmode = 0,
                        company = getDefaultCompany()
                    };

                    department.dept_code = accessDepart.dept_code;
                    department.dept_name = accessDepart.dept_name;
                    if (parentDepartment == null)
                    {
                        department.dept_parentcode = accessDepart.dept_parentcode;
                    }
                    else
                    {
                        department.dept_parentcode = parentDepartment.id;
                    }
                    if (batch)
                    {
                        toAdd.Add(department);
                    }
                    else
                    {
                        result = DBHelper.AddEntity(department) ? 1 : -1;
                    }
                }
            }

            // As with employees, the insert result overwrites the update result when both run.
            if (toUpdate.Count > 0)
            {
                result = DBHelper.BatchUpdateEntity(toUpdate) ? 1 : -1;
            }
            if (toAdd.Count > 0)
            {
                result = DBHelper.BatchAddEntity(toAdd) ? 1 : -1;
            }

            return result;
        }

        /// <summary>
        /// Deletes the departmens.
        /// </summary>
        /// <param name="departmentList">The department list.</param>
        /// <returns></returns>
        private int DeleteDepartmens(List<object> departmentList, bool batch)
        {
            // Deletes by the current dept_code, not old_dept_code. Codes with no match are
            // skipped.
            int result = -1;

            List<object> toDelete = new List<object>();

            foreach (AccessDepartment accessDepart in departmentList)
            {
                Department department = GetDepartmentByCode(accessDepart.dept_code.ToString());
                if (department != null)
                {
                    if (batch)
                    {
                        toDelete.Add(department);
                    }
                    else
                    {
                        result = DBHelper.DeleteEntity(department) ? 1 : -1;
                    }
                }
            }

            if (toDelete.Count > 0)
            {
                // Returns -1 when no listed department was found, since no delete ran.
                result = DBHelper.BatchDeleteEntity(toDelete) ? 1 : -1;
            }

            return result;
        }


        /// <summary>
        /// Adds the employees.
        /// </summary>
        /// <param name="empList">The emp list.</param>
        /// <returns></returns>
        private int AddNewEmployees(List<object> empList, bool batch)
        {
            // Adds employees with only name, card number, hire date, pin and department. Existing
            // pins are updated immediately, and the result is overwritten by the final batch
            // insert.
            int result = -1;

            List<object> toInsert = new List<object>();

            Employee employee = null;
            if (batch)
            {
                departmentList = GetAllDepartment();
                employeeList = GetAllEmployee();
            }
            foreach (AccessEmployee accessEmployee in empList)
            {
                Employee newEmployee = new Employee
                {
                    emp_operationmode = 0,
                    emp_Name = new EmployeeName()
                };
                Department department = null;
                if (batch)
                {
                    // Exact string match against the cached stored pin, as in AddNewEmployees2.
                    employee = employeeList.Find(aemp => aemp.emp_pin == accessEmployee.emp_pin.ToString());
                }
                else
                {
                    employee = GetEmpByPin(accessEmployee.emp_pin.ToString());
                }

                if (employee != null)
                {
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    employee.emp_hiredate = accessEmployee.emp_hiredate.Date;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();
                    // An existing employee's department is not changed on this path.
                    result = DBHelper.UpdateEntity(employee, null) ? 1 : -1;
                }
                else
                {
                    if (batch)
                    {
                        // A missing department leaves the new employee without one.
                        department = departmentList.Find(dept => dept.dept_code == accessEmployee.emp_dept);
                    }
                    else
                    {
                        department = GetDepartmentByCode(accessEmployee.emp_dept.ToString());
                    }

                    if (department != null)
                    {
                        newEmployee.department = department;
                    }


                    newEmployee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    newEmployee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    newEmployee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    newEmployee.emp_hiredate = accessEmployee.emp_hiredate;
                    newEmployee.emp_pin = accessEmployee.emp_pin.ToString();
                    toInsert.Add(newEmployee);
                }
            }
            result = DBHelper.BatchAddEntity(toInsert) ? 1 : -1;

            return result;
        }

        /// <summary>
        /// Updates the employees.
        /// </summary>
        /// <param name="employeeList">The employee list.</param>
        /// <returns></returns>
        private int UpdateEmployees(List<object> employeeList, bool batch)
        {
            // Upsert using old_emp_pin for the lookup, copying only the short field set plus
            // department.
            int result = -1;
            List<object> toUpdate = new List<object>();
            List<object> toAdd = new List<object>();
            foreach (AccessEmployee accessEmployee in employeeList)
            {
                int emp_pin = accessEmployee.emp_pin;
                // Same pin-rename rule as UpdateEmployees2: the old pin finds the record and the
                // new pin is written.
                if (accessEmployee.old_emp_pin != emp_pin)
                {
                    emp_pin = accessEmployee.old_emp_pin;
                }
                Employee employee = GetEmpByPin(emp_pin.ToString());
                Department department = GetDepartmentByCode(accessEmployee.emp_dept.ToString());
                if (employee != null)
                {
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    employee.emp_hiredate = accessEmployee.emp_hiredate.Date;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();
                    if (department != null)
                    {
                        employee.department = department;
                    }
                    if (batch)
                    {
                        toUpdate.Add(employee);
                    }
                    else
                    {
                        // Outside batch mode each record is written at once. Only the last outcome
                        // is returned.
                        result = DBHelper.UpdateEntity(employee, null) ? 1 : -1;
                    }
                }
                else
                {
                    employee = new Employee
                    {
                        emp_operationmode = 0,
                        emp_Name = new EmployeeName()
                    };
                    if (department != null)
                    {
                        employee.department = department;
                    }
                    employee.emp_Name.emp_firstname = accessEmployee.emp_firstname;
                    employee.emp_Name.emp_lastname = accessEmployee.emp_lastname;
                    employee.emp_cardNumber = accessEmployee.emp_cardNumber;
                    employee.emp_hiredate = accessEmployee.emp_hiredate;
                    employee.emp_pin = accessEmployee.emp_pin.ToString();
                    if (batch)
                    {
                        toAdd.Add(employee);
                    }
                    else
                    {
                        result = DBHelper.AddEntity(employee) ? 1 : -1;
                    }
                }
            }
            // The insert result overwrites the update result when both lists are used.
            if (toUpdate.Count > 0)
            {
                result = DBHelper.BatchUpdateEntity(toUpdate) ? 1 : -1;
            }
            if (toAdd.Count > 0)
            {
                result = DBHelper.BatchAddEntity(toAdd) ? 1 : -1;
            }
            return result;
        }

        /// <summary>
        /// Deletes the employees.
        /// </summary>
        /// <param name="employeeList">The employee list.</param>
        /// <returns></returns>
        private int DeleteEmployees(List<object> employeeList, bool batch)
        {
            int result = -1;

            List<object> toDelete = new List<object>();

            foreach (AccessEmployee accessEmployee in employeeList)
            {
                // Deletes by the current pin. Pins with no stored employee are skipped.
                Employee employee = GetEmpByPin(accessEmployee.emp_pin.ToString());
                if (employee != null)
                {
                    if (batch)
                    {
                        toDelete.Add(employee);
                    }
                    else
                    {
                        result = DBHelper.DeleteEntity(employee) ? 1 : -1;
                    }
                }
            }

            if (toDelete.Count > 0)
            {
                // Returns -1 if none of the listed employees exist.
                result = DBHelper.BatchDeleteEntity(toDelete) ? 1 : -1;
            }

            return result;
        }

        /// <summary>
        /// Adds the NEW punches.
        /// </summary>
        /// <param name="punchList">The punch list.</param>
        /// <returns></returns>
        private int AddNewPunches(List<object> punchList, bool batch)
        {
            // Appends punches for known employees. Unknown pins are dropped, and nothing is
            // deleted first.
            int result = -1;
            if (batch)
            {
                // In batch mode the employee cache is reloaded once. Otherwise each punch costs
                // one query.
                employeeList = GetAllEmployee();
            }
            List<object> toInsert = new List<object>();
            foreach (AccessPunches accessPunch in punchList)
            {
                Employee employee = null;
                if (batch)
                {
                    // Exact text match on the stored pin, the same rule as SyncPunches.
                    employee = employeeList.Find(aemp => aemp.emp_pin == accessPunch.emp_pin.ToString());
                }
                else
                {
                    employee = GetEmpByPin(accessPunch.emp_pin.ToString());
                }
                if (employee != null)
                {
                    Punches punch = new Punches();
                    punch.employee = employee;
                    punch.punch_time = accessPunch.punch_time;
                    punch.workstate = accessPunch.punch_state;
                    // The fixed punch_type "0" matches what SyncPunches writes.
                    punch.punch_type = "0";
                    punch.workcode = accessPunch.workcode;
                    toInsert.Add(punch);
                }

            }
            // BatchAddEntity runs even with an empty list. Its 1/-1 is the only result.
            result = DBHelper.BatchAddEntity(toInsert) ? 1 : -1;
            return result;
        }

        /// <summary>
        /// Gets the department by code.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        private Department GetDepartmentByCode(string code)
        {
            string hql = "from Department a where a.dept_code=:code";
            Hashtable parameters = new Hashtable();
            // The code is parsed back to int so the parameter binds as a number. Callers always
            // pass an int's ToString, so the parse succeeds. Callers treat a null return as not
            // found.
            parameters.Add("code", int.Parse(code));
            return DBHelper.GetEntitie<Department>(hql, parameters);
        }

        /// <summary>
        /// Gets the emp by pin.
        /// </summary>
        /// <param name="emp_pin">The emp_pin.</param>
        /// <returns></returns>
        private Employee GetEmpByPin(string emp_pin)
        {
            string hql = "from Employee a where a.emp_pin=:emp_pin";
            Hashtable parameters = new Hashtable();
            // The pin is bound as an int, although Employee.emp_pin is handled as a string
            // elsewhere in this class. A non-numeric argument would throw FormatException here.
            parameters.Add("emp_pin", int.Parse(emp_pin));
            return DBHelper.GetEntitie<Employee>(hql, parameters);
        }

        /// <summary>
        /// Gets all employee.
        /// </summary>
        /// <returns></returns>
        private List<Employee> GetAllEmployee()
        {
            // Copies the helper's result into a new list, which callers can filter and enumerate.
            return new List<Employee>(DBHelper.GetEntityAll<Employee>());
        }

        /// <summary>
        /// Gets all department.
        /// </summary>
        /// <returns></returns>
        private List<Department> GetAllDepartment()
        {
            return new List<Department>(DBHelper.GetEntityAll<Department>());
        }

        /// <summary>
        /// Gets the default company.
        /// </summary>
        /// <returns></returns>
        private Company getDefaultCompany()
        {
            // Takes the first company returned, or null when there are none. Callers attach new
            // departments to it, and SyncWith throws on null.
            return new List<Company>(DBHelper.GetEntityAll<Company>()).FirstOrDefault();
        }


    }
}

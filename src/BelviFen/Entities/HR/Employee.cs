/*
 * An employee record (hr_employee) as NHibernate loads it through DBHelper, with PIN, name parts,
 * department, card, dates, contact details and photo.
 */
using System;

namespace BelviFen.Entities.HR
{
    /// <summary>
    /// An employee (hr_employee).
    /// </summary>
    public class Employee
    {
        /// <summary>
        /// Punches point to an employee, and PunchesBLL.IsPunchesExist matches this id through
        /// Punches.employee.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// EmployeeBLL.GetEmployeeByPin looks employees up by this value and returns the first
        /// match or null.
        /// </summary>
        public string emp_pin { get; set; }
        /// <summary>
        /// EmployeeName's Fullname joins first and last name with one space and trims, so a missing
        /// part leaves no stray space.
        /// </summary>
        public EmployeeName emp_Name { get; set; }
        public Department department { get; set; }
        public int emp_operationmode { get; set; }
        public string emp_cardNumber { get; set; }
        /// <summary>
        /// Nullable, so a record with no hire date holds null.
        /// </summary>
        public DateTime? emp_hiredate { get; set; }
        public int emp_gender { get; set; }
        public string emp_email { get; set; }
        public string emp_title { get; set; }
        public DateTime? emp_birthday { get; set; }
        public string emp_phone { get; set; }
        public string emp_address { get; set; }
        public DateTime? emp_firedate { get; set; }
        public string emp_country { get; set; }
        public string emp_city { get; set; }
        public string emp_privilege { get; set; }
        public byte[] emp_photo { get; set; }
        public string emp_emergencyphone1 { get; set; }
        public string emp_emergencyphone2 { get; set; }
        public string emp_emergencyname { get; set; }
        public string emp_emergencyaddress { get; set; }
        public string emp_state { get; set; }
        public string emp_postal { get; set; }
        public string emp_fax { get; set; }
    }
}

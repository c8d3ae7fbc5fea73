/*
 * Three plain record types hold department, employee and punch fields as public auto-properties.
 * They have no methods, validation or shared state, so callers can set the properties in any
 * order. AccessEmployee and AccessPunches each carry an int emp_pin. AccessEmployee's emp_dept has
 * the same int type as AccessDepartment's dept_code.
 */
using System;
using System.Data.OleDb;

namespace BelviFen.AccessDataClass
{
    public class AccessDepartment
    {
        public int dept_code { get; set; }
        public string dept_name { get; set; }
        public int dept_parentcode { get; set; }
        public string remark { get; set; }
        public int old_dept_code { get; set; }
        /// <summary>
        /// Old is a plain flag that defaults to false; nothing in these classes sets or reads it.
        /// </summary>
        public bool Old { get; set; }

    }
    public class AccessEmployee
    {
        public int emp_pin { get; set; }
        public string emp_firstname { get; set; }
        public string emp_lastname { get; set; }
        public string emp_cardNumber { get; set; }
        public DateTime emp_hiredate { get; set; }
        public int emp_dept { get; set; }
        public int old_emp_pin { get; set; }
        public int emp_gender { get; set; }
        public string emp_email { get; set; }
        public string emp_title { get; set; }
        /// <summary>
        /// emp_birthday and emp_firedate are nullable, so they can hold no date. emp_hiredate is
        /// not nullable and defaults to DateTime.MinValue if never set.
        /// </summary>
        public DateTime? emp_birthday { get; set; }
        public string emp_phone { get; set; }
        public string emp_address { get; set; }
        public DateTime? emp_firedate { get; set; }
        public string emp_country { get; set; }
        public string emp_city { get; set; }
        public string emp_privilege { get; set; }
        /// <summary>
        /// The photo is held as a raw byte array that stays null until assigned.
        /// </summary>
        public byte[] emp_photo { get; set; }
        public string emp_emergencyphone1 { get; set; }
        public string emp_emergencyphone2 { get; set; }
        public string emp_emergencyname { get; set; }
        public string emp_emergencyaddress { get; set; }
        public string emp_state { get; set; }
        public string emp_postal { get; set; }
        public string emp_fax { get; set; }
        public bool Old { get; set; }
    }
    public class AccessPunches
    {
        public int emp_pin { get; set; }
        public DateTime punch_time { get; set; }
        /// <summary>
        /// punch_state and workcode are unrestricted ints that default to 0, so an unset value
        /// looks the same as an explicit 0.
        /// </summary>
        public int punch_state { get; set; }
        public int workcode { get; set; }
    }
}

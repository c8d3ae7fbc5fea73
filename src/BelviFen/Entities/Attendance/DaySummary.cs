using System;
using BelviFen.Entities.HR;

namespace BelviFen.Entities.Attendance
{
    /// <summary>
    /// One calculated result of an employee's day: the minutes (pc_results) counted for a pay code,
    /// and the timetable the day was worked to.
    /// </summary>
    public class DaySummary
    {
        public DateTime att_date { get; set; }
        public Employee employee { get; set; }
        public ShiftTimetable timetable { get; set; }
        public Paycode paycode { get; set; }
        public decimal pc_results { get; set; }
    }
}

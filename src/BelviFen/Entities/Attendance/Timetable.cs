/*
 * Holds a timetable's name, reached from ShiftTimetable.timetable_info when a day summary is
 * shown.
 */
namespace BelviFen.Entities.Attendance
{
    public class Timetable
    {
        public string timetable_name { get; set; }
    }
}

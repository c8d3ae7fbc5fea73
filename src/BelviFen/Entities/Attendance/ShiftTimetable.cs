namespace BelviFen.Entities.Attendance
{
    /// <summary>
    /// A timetable as a shift uses it; timetable_info holds the timetable itself.
    /// </summary>
    public class ShiftTimetable
    {
        public Timetable timetable_info { get; set; }
    }
}

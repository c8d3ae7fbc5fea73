namespace BelviFen.Entities.Attendance
{
    public class Timetable
    {
        public int id { get; set; }
        public string timetable_name { get; set; }
    }
}

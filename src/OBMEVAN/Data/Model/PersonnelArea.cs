/*
 * An area record with the same audit and status columns as the other models. It has an int id and
 * a string areaid, which are two separate identifiers, and a parent_id that is an int like id.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// An area that groups devices.
    /// </summary>
    [Serializable]
    public class PersonnelArea
    {
        public int id { get; set; }
        public string change_operator { get; set; }
        public DateTime? change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime? create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime? delete_time { get; set; }
        public int status { get; set; }
        /// <summary>
        /// A string code kept apart from the int id; neither one is derived from the other here.
        /// </summary>
        public string areaid { get; set; }
        public string areaname { get; set; }
        public int parent_id { get; set; }
        public string remark { get; set; }
    }
}

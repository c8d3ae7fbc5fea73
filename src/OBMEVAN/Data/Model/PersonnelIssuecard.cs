/*
 * One issued card per row, tied to a user through the int UserID_id. Validity is kept in three
 * places: the isvalid bool, the cardstatus string, and the nullable effectivenessdate and
 * failuredate. Nothing in the class keeps these consistent with one another.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A card issued to an employee.
    /// </summary>
    [Serializable]
    public class PersonnelIssuecard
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
        /// An int reference to a user, unlike the string Pin used in the device models.
        /// </summary>
        public int UserID_id { get; set; }
        public string cardno { get; set; }
        public DateTime? effectivenessdate { get; set; }
        /// <summary>
        /// Separate from cardstatus below; setting one does not update the other.
        /// </summary>
        public bool isvalid { get; set; }
        public string cardpwd { get; set; }
        /// <summary>
        /// Nullable, so a card can have no failure date at all.
        /// </summary>
        public DateTime? failuredate { get; set; }
        public string cardstatus { get; set; }
        public DateTime? issuedate { get; set; }
    }
}

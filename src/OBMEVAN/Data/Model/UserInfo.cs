/*
 * Mirrors one employee row of the USERINFO table as a serializable property bag with no logic.
 * Optional dates are nullable, so a missing birthday, hire day or access bound reads as null
 * rather than a default date. Unset numeric ids and codes read as 0.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// An employee as stored in the USERINFO table.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public int UserId { get; set; }
        /// <summary>
        /// BadgeNumber is text and separate from the numeric UserId key, so a badge such as "0012"
        /// keeps its leading zeros.
        /// </summary>
        public string BadgeNumber { get; set; }
        public string SSN { get; set; }
        public string Name { get; set; }
        public string Gender { get; set; }
        public string Title { get; set; }
        public string Pager { get; set; }
        public DateTime? Birthday { get; set; }
        public DateTime? HiredDay { get; set; }
        public string Street { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string OPhone { get; set; }
        public string FPhone { get; set; }
        public int DefaultDeptId { get; set; }
        public short HoliDay { get; set; }
        public string MinZu { get; set; }
        public string PassWord { get; set; }
        public string MVerifyPass { get; set; }
        public byte[] Photo { get; set; }
        public string CardNo { get; set; }
        public int Status { get; set; }
        public string LastName { get; set; }
        public int AccGroup { get; set; }
        /// <summary>
        /// TimeZones is a single string, unlike the separate zone fields of the device records, so
        /// any splitting into zone ids is up to the code that reads it.
        /// </summary>
        public string TimeZones { get; set; }
        public string IdentityCard { get; set; }
        public string Education { get; set; }
        public int MorecardGroupId { get; set; }
        /// <summary>
        /// AccStartDate and AccEndDate bound the access period, and either bound may be null on its
        /// own.
        /// </summary>
        public DateTime? AccStartDate { get; set; }
        public DateTime? AccEndDate { get; set; }
        public string BirthPlace { get; set; }
        public string Political { get; set; }
        public string Contry { get; set; }
        public int HireType { get; set; }
        public string Email { get; set; }
        public string HomeAddress { get; set; }
        public int EmpType { get; set; }
        public int Privilege { get; set; }
        /// <summary>
        /// DeptName is a name string held next to the numeric DefaultDeptId.
        /// </summary>
        public string DeptName { get; set; }
    }
}

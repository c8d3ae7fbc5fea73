/*
 * Carries one acc_timeseg row between AccTimesegDal and its callers. Add and Update copy every
 * property except id into positional query parameters, and DataConvert builds a fresh instance
 * from a DataRow, setting a property only when its column holds a non-empty value. The seven
 * weekdays and the three holiday types each get three start/end windows, giving sixty nullable
 * DateTime slots, followed by four integer ids.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// An access time segment: three start/end pairs per weekday and per holiday type.
    /// </summary>
    [Serializable]
    public class AccTimeseg
    {
        /// <summary>
        /// Key used by Exists, GetModel, Update and Delete; Add leaves it out of its insert, so
        /// whatever value it holds is ignored when adding.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// The change_, create_ and delete_ fields are stored and read back as given; AccTimesegDal
        /// never fills them in itself, so callers supply their values.
        /// </summary>
        public string change_operator { get; set; }
        public DateTime? change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime? create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime? delete_time { get; set; }
        /// <summary>
        /// A plain int, so it reads back as 0 whenever the column is empty.
        /// </summary>
        public int status { get; set; }
        /// <summary>
        /// Matched exactly by Exists(string) and Search; Add and Update bind it as VarChar of
        /// length 50.
        /// </summary>
        public string timeseg_name { get; set; }
        public string memo { get; set; }
        /// <summary>
        /// Each slot stays null when its column is empty, because DataConvert skips empty values.
        /// Update writes all sixty slots, so a model that was not loaded in full replaces the
        /// stored times.
        /// </summary>
        public DateTime? sunday_start1 { get; set; }
        public DateTime? sunday_end1 { get; set; }
        public DateTime? sunday_start2 { get; set; }
        public DateTime? sunday_end2 { get; set; }
        public DateTime? sunday_start3 { get; set; }
        public DateTime? sunday_end3 { get; set; }
        public DateTime? monday_start1 { get; set; }
        public DateTime? monday_end1 { get; set; }
        public DateTime? monday_start2 { get; set; }
        public DateTime? monday_end2 { get; set; }
        public DateTime? monday_start3 { get; set; }
        public DateTime? monday_end3 { get; set; }
        public DateTime? tuesday_start1 { get; set; }
        public DateTime? tuesday_end1 { get; set; }
        public DateTime? tuesday_start2 { get; set; }
        public DateTime? tuesday_end2 { get; set; }
        public DateTime? tuesday_start3 { get; set; }
        public DateTime? tuesday_end3 { get; set; }
        public DateTime? wednesday_start1 { get; set; }
        public DateTime? wednesday_end1 { get; set; }
        public DateTime? wednesday_start2 { get; set; }
        public DateTime? wednesday_end2 { get; set; }
        public DateTime? wednesday_start3 { get; set; }
        public DateTime? wednesday_end3 { get; set; }
        public DateTime? thursday_start1 { get; set; }
        public DateTime? thursday_end1 { get; set; }
        public DateTime? thursday_start2 { get; set; }
        public DateTime? thursday_end2 { get; set; }
        public DateTime? thursday_start3 { get; set; }
        public DateTime? thursday_end3 { get; set; }
        public DateTime? friday_start1 { get; set; }
        public DateTime? friday_end1 { get; set; }
        public DateTime? friday_start2 { get; set; }
        public DateTime? friday_end2 { get; set; }
        public DateTime? friday_start3 { get; set; }
        public DateTime? friday_end3 { get; set; }
        public DateTime? saturday_start1 { get; set; }
        public DateTime? saturday_end1 { get; set; }
        public DateTime? saturday_start2 { get; set; }
        public DateTime? saturday_end2 { get; set; }
        public DateTime? saturday_start3 { get; set; }
        public DateTime? saturday_end3 { get; set; }
        /// <summary>
        /// The holiday types use the same three-window layout as the weekdays, in the same
        /// start/end order.
        /// </summary>
        public DateTime? holidaytype1_start1 { get; set; }
        public DateTime? holidaytype1_end1 { get; set; }
        public DateTime? holidaytype1_start2 { get; set; }
        public DateTime? holidaytype1_end2 { get; set; }
        public DateTime? holidaytype1_start3 { get; set; }
        public DateTime? holidaytype1_end3 { get; set; }
        public DateTime? holidaytype2_start1 { get; set; }
        public DateTime? holidaytype2_end1 { get; set; }
        public DateTime? holidaytype2_start2 { get; set; }
        public DateTime? holidaytype2_end2 { get; set; }
        public DateTime? holidaytype2_start3 { get; set; }
        public DateTime? holidaytype2_end3 { get; set; }
        public DateTime? holidaytype3_start1 { get; set; }
        public DateTime? holidaytype3_end1 { get; set; }
        public DateTime? holidaytype3_start2 { get; set; }
        public DateTime? holidaytype3_end2 { get; set; }
        public DateTime? holidaytype3_start3 { get; set; }
        public DateTime? holidaytype3_end3 { get; set; }
        /// <summary>
        /// Non-nullable ints, so an unset id is written as 0 and an empty column reads back as 0
        /// rather than null.
        /// </summary>
        public int TimeZone1Id { get; set; }
        public int TimeZone2Id { get; set; }
        public int TimeZone3Id { get; set; }
        public int TimeZoneHolidayId { get; set; }
    }
}

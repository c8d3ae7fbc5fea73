/*
 * Mirrors one row of the TEMPLATE table as a serializable property bag with no logic. Template and
 * bitmap columns are raw byte arrays. Change, create and delete each pair an operator name with a
 * nullable time.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// A fingerprint template as stored in the TEMPLATE table (TEMPLATE3: algorithm 9, TEMPLATE4: algorithm 10).
    /// </summary>
    [Serializable]
    public class Template
    {
        public int TEMPLATEID { get; set; }
        public int USERID { get; set; }
        public int FINGERID { get; set; }
        /// <summary>
        /// TempPlate is a separate column from TEMPLATE1 to TEMPLATE4, and the name is used as it
        /// stands.
        /// </summary>
        public byte[] TempPlate { get; set; }
        public byte[] TEMPLATE2 { get; set; }
        public byte[] BITMAPPICTURE { get; set; }
        public byte[] BITMAPPICTURE2 { get; set; }
        public byte[] BITMAPPICTURE3 { get; set; }
        public byte[] BITMAPPICTURE4 { get; set; }
        public string EMACHINENUM { get; set; }
        public byte[] TEMPLATE1 { get; set; }
        /// <summary>
        /// Flag is a short, and ValidType states that it uses the same codes as the device's
        /// fingerprint validity, for example 3 for a duress finger.
        /// </summary>
        public short Flag { get; set; }
        public byte[] TEMPLATE4 { get; set; }
        public byte[] TEMPLATE3 { get; set; }
        public string change_operator { get; set; }
        /// <summary>
        /// A null time means no time was recorded for that step. A default DateTime would not show
        /// this.
        /// </summary>
        public DateTime? change_time { get; set; }
        public string create_operator { get; set; }
        public DateTime? create_time { get; set; }
        public string delete_operator { get; set; }
        public DateTime? delete_time { get; set; }
        public int status { get; set; }
        public int Valid { get; set; }
        public string Fpversion { get; set; }
        public int bio_type { get; set; }
        public int SN { get; set; }
        public DateTime? UTime { get; set; }
        public short USETYPE { get; set; }
        public short DivisionFP { get; set; }
        /// <summary>
        /// Pin is a string kept apart from the integer USERID, so the two are not interchangeable
        /// keys.
        /// </summary>
        public string Pin { get; set; }
    }
}

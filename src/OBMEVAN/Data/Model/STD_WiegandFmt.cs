/*
 * Carries the Wiegand output and input settings of one terminal door as a serializable property
 * bag. The Out fields describe what the door sends and the In fields what it accepts.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// The Wiegand in/out settings of one door of a standalone terminal.
    /// </summary>
    [Serializable]
    public class STD_WiegandFmt
    {
        public int Id { get; set; }
        public int DoorId { get; set; }
        /// <summary>
        /// The formats are text, while every other setting is a number.
        /// </summary>
        public string OutWiegandFmt { get; set; }
        public int OutFailureId { get; set; }
        public int OutAreaCode { get; set; }
        public int OutPulseWidth { get; set; }
        public int OutPulseInterval { get; set; }
        public int OutContent { get; set; }
        public string InWiegandFmt { get; set; }
        public int InBitCount { get; set; }
        public int InPulseWidth { get; set; }
        public int InPulseInterval { get; set; }
        public int InContent { get; set; }
    }
}

/*
 * Holds one access-control holiday record and converts it to and from tab-separated key=value
 * device command text. ToPullCmdString picks a layout by the device's SDK type. For StandaloneSDK
 * it writes a single line with a date range, holiday number and time zone. For any other type it
 * writes one Holiday line per day in the range. PullCmd2Model reads either layout back into a new
 * instance, folding per-day Holiday entries into the smallest start and largest end dates seen.
 * The Machines overload converts the machine with ToDeviceModel and defers to the ObjDevice
 * overload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccHolidays
    {
    	
    	#region private definition
    	private string _id;
    	private string _change_operator;
    	private DateTime? _change_time;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	private DateTime? _delete_time;
    	private int _status = 0;
    	private string _holiday_name;
    	/// <summary>
    	/// holiday_type defaults to 1 and loop_by_year to 2, and these are the values both command
    	/// layouts write when a record never sets them.
    	/// </summary>
    	private int _holiday_type = 1;
    	private DateTime? _start_date;
    	private DateTime? _end_date;
    	private int _loop_by_year = 2;
    	private string _memo;
    	#endregion
    	
        public AccHolidays()
        {
        }
        public string id
        { 
        	get { return _id; }
            set { _id = value; } 
        }
        public string change_operator
        { 
        	get { return _change_operator; }
            set { _change_operator = value; } 
        }
        public DateTime? change_time
        { 
        	get { return _change_time; }
            set { _change_time = value; } 
        }
        public string create_operator
        { 
        	get { return _create_operator; }
            set { _create_operator = value; } 
        }
        public DateTime? create_time
        { 
        	get { return _create_time; }
            set { _create_time = value; } 
        }
        public string delete_operator
        { 
        	get { return _delete_operator; }
            set { _delete_operator = value; } 
        }
        public DateTime? delete_time
        { 
        	get { return _delete_time; }
            set { _delete_time = value; } 
        }
        public int status
        { 
        	get { return _status; }
            set { _status = value; } 
        }
        public string holiday_name
        { 
        	get { return _holiday_name; }
            set { _holiday_name = value; } 
        }
        public int holiday_type
        { 
        	get { return _holiday_type; }
            set { _holiday_type = value; } 
        }
        public DateTime? start_date
        { 
        	get { return _start_date; }
            set { _start_date = value; } 
        }
        public DateTime? end_date
        { 
        	get { return _end_date; }
            set { _end_date = value; } 
        }
        public int loop_by_year
        { 
        	get { return _loop_by_year; }
            set { _loop_by_year = value; } 
        }
        public string memo
        { 
        	get { return _memo; }
            set { _memo = value; } 
        }

        /// <summary>
        /// HolidayNo and HolidayTZ are written only in the StandaloneSDK layout, so parsing per-day
        /// text leaves both at 0.
        /// </summary>
        public int HolidayNo { get; set; }
        public int HolidayTZ { get; set; }

        /// <summary>
        /// MemberwiseClone gives a shallow copy, but every field is a string, number or nullable
        /// date, so setting a property on the copy leaves the original unchanged.
        /// </summary>
        public AccHolidays Copy()
        {
            return (AccHolidays)this.MemberwiseClone();
        }
        public string ToPullCmdString(Machines machine)
        {
            return this.ToPullCmdString(machine.ToDeviceModel());
        }
        public string ToPullCmdString(ObjDevice dev)
        {
            int times = 0;

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // StandaloneSDK layout is one line with a tab after each pair and dates as yyyy-MM-dd.
            // A missing start or end writes both dates as empty values, but the other four pairs
            // are still written.
            if (dev.DevSDKType == SDKType.StandaloneSDK)
            {
                if (this.start_date == null || this.end_date == null)
                {
                    sb.Append(string.Format("{0}={1}\t", "StartDate", ""));
                    sb.Append(string.Format("{0}={1}\t", "EndDate", ""));
                }
                else
                {
                    sb.Append(string.Format("{0}={1}\t", "StartDate", this.start_date.Value.ToString("yyyy-MM-dd")));
                    sb.Append(string.Format("{0}={1}\t", "EndDate", this.end_date.Value.ToString("yyyy-MM-dd")));
                }
                sb.Append(string.Format("{0}={1}\t", "HolidayType", this.holiday_type));
                sb.Append(string.Format("{0}={1}\t", "Loop", this.loop_by_year));
                sb.Append(string.Format("{0}={1}\t", "HolidayNo", this.HolidayNo));
                sb.Append(string.Format("{0}={1}\t", "HolidayTZ", this.HolidayTZ));
            }
            else
            {
                // The per-day layout needs both dates, and without either one the result is an
                // empty string.
                if (this.start_date == null || this.end_date == null)
                {
                    return "";
                }
                // Days counts whole 24-hour spans, so a start and end three days apart give times
                // = 4 and four lines. An end a day or more before the start gives times of 0 or
                // less, the loop writes nothing, and the result is empty. A time-of-day part on
                // the dates can shorten the count by one.
                times = (this.end_date.Value - this.start_date.Value).Days + 1;
                for(int i=0;i<times;i++)
                {
                    // Each day is prefixed with CRLF rather than suffixed, so no line break trails
                    // the last day; the CRLF before the first day is stripped below.
                    sb.Append(string.Format("\r\n{0}={1}\t", "Holiday", this.start_date.Value.AddDays(i).ToString("yyyyMMdd")));
                    sb.Append(string.Format("{0}={1}\t", "HolidayType", this.holiday_type));
                    sb.Append(string.Format("{0}={1}", "Loop", this.loop_by_year));
                }
                
            }
            // This removes the tab left after the last StandaloneSDK pair; per-day lines end with
            // the Loop value and carry no trailing tab.
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
                sb.Remove(sb.Length - 1, 1);

            if (sb != null && sb.Length > 0 && sb.ToString().StartsWith("\r\n"))
                sb.Remove(0, 2);
            

            return sb.ToString();
        }
        /// <summary>
        /// Tokens are split on tab, CR and LF, and each token is split on '='. A token without a
        /// non-empty value, such as the StartDate= written for a missing date, is skipped, so that
        /// date stays null. The returned flag comes from the last recognized key, and a recognized
        /// key whose value fails to parse stops the loop with false. Unrecognized keys leave the
        /// flag unchanged, so text with no recognized key returns false.
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccHolidays model)
        {
            model = new AccHolidays();
            int value = 0;
            bool b = false;
            if (string.IsNullOrEmpty(CmdString))
                return b;
            string[] ss = CmdString.Split("\t\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if (ss.Length == 0)
                return b;

            string str = "";
            string[] ss2;
            foreach (string s in ss)
            {
                str = s;
                ss2 = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (ss2.Length < 2)
                    continue;
                switch (ss2[0].ToLower())
                {
                    case "holiday":
                        // A Holiday value must be exactly eight characters. Inserting '-' at index
                        // 4 and then two from the end turns yyyyMMdd into yyyy-MM-dd before
                        // DateTime.TryParse reads it with the current culture.
                        b = ss2[1].Length == 8;
                        if (b)
                        {
                            ss2[1] = ss2[1].Insert(4, "-");
                            ss2[1] = ss2[1].Insert(ss2[1].Length - 2, "-");
                            DateTime dt;
                            b = DateTime.TryParse(ss2[1], out dt);
                            if (b)
                            {
                                // The first Holiday fills whichever of start and end is still
                                // null. Later ones only move start earlier or end later, so lines
                                // in any order give the covering range. A StartDate or EndDate key
                                // read earlier counts as already set.
                                if (model.start_date == null || model.end_date == null)
                                {
                                    model.start_date = model.start_date == null ? dt : model.start_date;
                                    model.end_date = model.end_date == null ? dt : model.end_date;
                                }
                                else if (model.start_date > dt)
                                    model.start_date = dt;
                                else if (model.end_date < dt)
                                    model.end_date = dt;
                            }
                        }
                        break;
                    case "startdate":
                        b = DateTime.TryParse(ss2[1], out DateTime res0);
                        if (b)
                        {
                            model.start_date = res0;
                        }
                        break;
                    case "enddate":
                        b = DateTime.TryParse(ss2[1], out DateTime res1);
                        if (b)
                        {
                            model.end_date = res1;
                        }
                        break;
                    case "holidaytype":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.holiday_type = value;
                        }
                        break;
                    case "loop":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.loop_by_year = value;
                        }
                        break;
                    case "holidayno":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.HolidayNo = value;
                        }
                        break;
                    case "holidaytz":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.HolidayTZ = value;
                        }
                        break;

                    default:
                        continue;
                }
                if (!b)
                    break;
            }

            return b;
        }
    }
}

/*
 * Holds one linkage record and converts it to and from tab-separated key=value device command
 * text. ToPullCmdString maps id to Index, trigger_opt to EventType, in_address to InAddr,
 * out_type_hide to OutType, out_address to OutAddr and delay_time to OutTime. For an extended
 * device of type 15 it also prefixes fixed InDevID and OutDevID pairs. PullCmd2Model maps the same
 * keys back into a new instance. The Machines overload converts the machine with ToDeviceModel and
 * defers to the ObjDevice overload.
 */
using System;
using System.Collections.Generic;
using System.Text;
using OBMEVAN.Data.Model.PullSDK;
namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccLinkAgeIo
    {
    	
    	#region private definition
    	private int _id;
    	private string _change_operator;
    	private DateTime? _change_time;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	/// <summary>
    	/// delete_time is a string here, unlike the nullable DateTime audit times on this class.
    	/// </summary>
    	private string _delete_time;
    	private int _status = 0;
    	/// <summary>
    	/// linkage_name, device_id, in_address_hide, out_address_hide, action_type,
    	/// video_linkageio_id and lchannel_num are stored on the model but are not part of the
    	/// command text.
    	/// </summary>
    	private string _linkage_name;
    	private int _device_id = 0;
    	private int _trigger_opt = 0;
    	private int _in_address_hide = 0;
    	private int _in_address = 0;
    	private int _out_type_hide = 0;
    	private int _out_address_hide = 0;
    	private int _out_address = 0;
    	private int _action_type = 0;
    	/// <summary>
    	/// The default of 20 is what OutTime carries when the delay was never set, and parsing text
    	/// without an OutTime key also leaves 20.
    	/// </summary>
    	private int _delay_time = 20;
    	private int _video_linkageio_id = 0;
        private int _lchannel_num = 0;
        #endregion
        
        public AccLinkAgeIo()
        {
        }
        public int id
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
        public string delete_time
        { 
        	get { return _delete_time; }
            set { _delete_time = value; } 
        }
        public int status
        { 
        	get { return _status; }
            set { _status = value; } 
        }
        public string linkage_name
        { 
        	get { return _linkage_name; }
            set { _linkage_name = value; } 
        }
        public int device_id
        { 
        	get { return _device_id; }
            set { _device_id = value; } 
        }
        public int trigger_opt
        { 
        	get { return _trigger_opt; }
            set { _trigger_opt = value; } 
        }
        public int in_address_hide
        { 
        	get { return _in_address_hide; }
            set { _in_address_hide = value; } 
        }
        public int in_address
        { 
        	get { return _in_address; }
            set { _in_address = value; } 
        }
        public int out_type_hide
        { 
        	get { return _out_type_hide; }
            set { _out_type_hide = value; } 
        }
        public int out_address_hide
        { 
        	get { return _out_address_hide; }
            set { _out_address_hide = value; } 
        }
        public int out_address
        { 
        	get { return _out_address; }
            set { _out_address = value; } 
        }
        public int action_type
        { 
        	get { return _action_type; }
            set { _action_type = value; } 
        }
        public int delay_time
        { 
        	get { return _delay_time; }
            set { _delay_time = value; } 
        }
        public int video_linkageio_id
        { 
        	get { return _video_linkageio_id; }
            set { _video_linkageio_id = value; } 
        }
        public int lchannel_num
        { 
        	get { return _lchannel_num; }
            set { _lchannel_num = value; } 
        }

        /// <summary>
        /// The copy is shallow, but since fields are ints and strings, it holds no shared mutable
        /// state.
        /// </summary>
        public AccLinkAgeIo Copy()
        {
            return (AccLinkAgeIo)this.MemberwiseClone();
        }
        public string ToPullCmdString(Machines machine)
        {
            return this.ToPullCmdString(machine.ToDeviceModel());
        }
        /// <summary>
        /// Pairs are written in a fixed order, each followed by a tab, ending with an empty
        /// Reserved pair, and then the last tab is removed. For example, id 3, trigger_opt 0,
        /// in_address 1, out_type_hide 0, out_address 1 and delay_time 20 give Index=3,
        /// EventType=0, InAddr=1, OutType=0, OutAddr=1, OutTime=20 and Reserved= joined by tabs.
        /// </summary>
        public string ToPullCmdString(ObjDevice dev)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            //extand device id
            if (dev.IsExtend == 1 && dev.device_type == 15)
            {
                sb.Append(string.Format("{0}={1}\t", "InDevID", 1));
                sb.Append(string.Format("{0}={1}\t", "OutDevID", 1));
            }
            sb.Append(string.Format("{0}={1}\t", "Index", this.id));
            sb.Append(string.Format("{0}={1}\t", "EventType", this.trigger_opt));
            sb.Append(string.Format("{0}={1}\t", "InAddr", this.in_address));
            sb.Append(string.Format("{0}={1}\t", "OutType", out_type_hide));
            sb.Append(string.Format("{0}={1}\t", "OutAddr", this.out_address));
            sb.Append(string.Format("{0}={1}\t", "OutTime", this.delay_time));
            sb.Append(string.Format("{0}={1}\t", "Reserved", ""));
            if (sb != null && sb.Length > 0 && sb[sb.Length - 1] == '\t')
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
        /// <summary>
        /// Parses linkage command text into a new model. Null or empty input returns false, and
        /// parsing stops at the first non-numeric value. OutTime is read into delay_time.
        /// "Reserved=" with an empty value is skipped, because splitting it on '=' yields a single
        /// part.
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccLinkAgeIo model)
        {
            model = new AccLinkAgeIo();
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
                // Only the text after the first '=' and before any second '=' is read as the
                // value.
                ss2 = s.Split("=".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if (ss2.Length < 2)
                    continue;
                // Keys are matched after ToLower, so case does not matter. InDevID and OutDevID
                // fall to the default branch, which skips the success check. The returned flag
                // therefore reflects the last recognized key, and text with none of them returns
                // false.
                switch (ss2[0].ToLower())
                {
                    case "index":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.id = value;
                        }
                        break;
                    case "eventtype":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.trigger_opt = value;
                        }
                        break;
                    case "inaddr":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.in_address = value;
                        }
                        break;
                    case "outtype":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.out_type_hide = value;
                        }
                        break;
                    case "outaddr":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.out_address = value;
                        }
                        break;
                    case "outtime":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.delay_time = value;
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

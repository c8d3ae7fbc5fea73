/*
 * Holds the interlock settings of one device and converts its interlock type to and from device
 * command text. ToPullCmdString writes a single InterLock pair from InterlockType, and
 * PullCmd2Model reads that pair back into a new instance. The four mode flags, device_id and the
 * audit fields are carried on the model but take no part in either conversion.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccInterlock
    {
    	
    	#region private definition
    	private int _id;
    	private string _change_operator;
    	/// <summary>
    	/// Unlike the create and delete times, change_time is an int with a default of 0.
    	/// </summary>
    	private int _change_time = 0;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	private DateTime? _delete_time;
    	private int _status = 0;
    	private int _device_id = 0;
    	private bool _one_mode = false;
    	private bool _two_mode = false;
    	private bool _three_mode = false;
    	private bool _four_mode = false;
        #endregion
        /// <summary>
        /// This starts at -1, so a model whose type was never set writes InterLock=-1, and a parse
        /// that finds no InterLock key leaves it at -1.
        /// </summary>
        private int _interlockType = -1;
        public int InterlockType
        {
            get
            {
                return _interlockType;
            }
            set
            {
                _interlockType = value;
            }
        }

        public AccInterlock()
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
        public int change_time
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
        public int device_id
        { 
        	get { return _device_id; }
            set { _device_id = value; } 
        }
        public bool one_mode
        { 
        	get { return _one_mode; }
            set { _one_mode = value; } 
        }
        public bool two_mode
        { 
        	get { return _two_mode; }
            set { _two_mode = value; } 
        }
        public bool three_mode
        { 
        	get { return _three_mode; }
            set { _three_mode = value; } 
        }
        public bool four_mode
        { 
        	get { return _four_mode; }
            set { _four_mode = value; } 
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy, and since all fields are value types or strings, the
        /// copy shares no mutable state with the original.
        /// </summary>
        public AccInterlock Copy()
        {
            return (AccInterlock)this.MemberwiseClone();
        }
        /// <summary>
        /// The output depends only on InterlockType; for example, InterlockType 2 gives
        /// "InterLock=2" whatever the machine.
        /// </summary>
        public string ToPullCmdString(Machines machine)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(string.Format("InterLock={0}", this.InterlockType));
            string s = sb.ToString();
            if (s.EndsWith(","))
            {
                s = s.Remove(s.LastIndexOf(","));
            }
            return s;
        }
        /// <summary>
        /// Only an InterLock key, matched case-insensitively, is recognized, and other tokens are
        /// skipped without changing the result. The method returns true when at least one InterLock
        /// value was present and each one read parsed as an integer. A non-numeric value stops
        /// parsing with false and leaves the type at the last good value or -1. Null, empty or
        /// separator-only input returns false with an unset model.
        /// </summary>
        public static bool PullCmd2Model(string CmdString, out AccInterlock model)
        {
            model = new AccInterlock();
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
                    case "interlock":
                        b = Int32.TryParse(ss2[1], out value);
                        if (b)
                        {
                            model.InterlockType = value;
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

/*
 * Serializable data model for an access level: a name, a time segment id, audit fields and a list
 * of door expressions. It holds values only and has no behaviour beyond property access and
 * copying.
 */
using System;
using System.Collections.Generic;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccLevelset
    {
    	
    	#region private definition
    	private int _id;
    	private string _change_operator;
    	private DateTime? _change_time;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	private DateTime? _delete_time;
    	private int _status = 0;
    	private string _level_name;
    	private int _level_timeseg_id = 0;
        /// <summary>
        /// The list stays null until assigned, because the constructor does not create it, so
        /// callers need to assign a list before adding to it.
        /// </summary>
        private List<string> _device_door_exp;
        #endregion
        
        public AccLevelset()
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
        public string level_name
        { 
        	get { return _level_name; }
            set { _level_name = value; } 
        }
        public int level_timeseg_id
        { 
        	get { return _level_timeseg_id; }
            set { _level_timeseg_id = value; } 
        }
        
        public List<string> device_door_exp
        {
            get { return _device_door_exp; }
            set { _device_door_exp = value; }
        }

        /// <summary>
        /// MemberwiseClone copies the list reference, not the list, so adding to or removing from
        /// device_door_exp on the copy also changes the original's list. Assigning a new list to
        /// the copy separates them.
        /// </summary>
        public AccLevelset Copy()
        {
            return (AccLevelset)this.MemberwiseClone();
        }

    }
}

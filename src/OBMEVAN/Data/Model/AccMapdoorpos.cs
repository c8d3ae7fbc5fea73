/*
 * Serializable data model placing one door on a map. map_door_id and map_id identify the pair, and
 * left, top and width give its position and size. It has no behaviour beyond copying.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccMapdoorpos
    {
    	
    	#region private definition
    	private int _id;
    	/// <summary>
    	/// The change, create and delete operator and time fields are plain values, and nothing in
    	/// this class sets them.
    	/// </summary>
    	private string _change_operator;
    	private DateTime? _change_time;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	private DateTime? _delete_time;
    	private int _status = 0;
    	private int _map_door_id = 0;
    	private int _map_id = 0;
    	/// <summary>
    	/// width defaults to 40 while left and top default to 0, so a new record sits at the origin
    	/// with width 40 until set.
    	/// </summary>
    	private int _width = 40;
    	private int _left = 0;
    	private int _top = 0;
        #endregion
        
        public AccMapdoorpos()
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
        public int map_door_id
        { 
        	get { return _map_door_id; }
            set { _map_door_id = value; } 
        }
        public int map_id
        { 
        	get { return _map_id; }
            set { _map_id = value; } 
        }
        public int width
        { 
        	get { return _width; }
            set { _width = value; } 
        }
        public int left
        { 
        	get { return _left; }
            set { _left = value; } 
        }
        public int top
        { 
        	get { return _top; }
            set { _top = value; } 
        }

        /// <summary>
        /// Every field is a string, int or nullable DateTime, so this shallow MemberwiseClone can
        /// be changed without touching the original.
        /// </summary>
        public AccMapdoorpos Copy()
        {
            return (AccMapdoorpos)this.MemberwiseClone();
        }

    }
}

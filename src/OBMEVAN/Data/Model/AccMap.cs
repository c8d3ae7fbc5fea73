/*
 * Serializable data model for a map record: a name, a path, an area id, a width and a height, plus
 * audit fields and a status. It holds values only and has no behaviour beyond copying.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccMap
    {
    	
    	#region private definition
    	private int _id;
    	private string _change_operator;
    	/// <summary>
    	/// The change, create and delete operator and time fields are plain values, and nothing in
    	/// this class fills them in.
    	/// </summary>
    	private DateTime? _change_time;
    	private string _create_operator;
    	private DateTime? _create_time;
    	private string _delete_operator;
    	private DateTime? _delete_time;
    	/// <summary>
    	/// status, area_id, width and height all default to 0, so an unset map reports a size of
    	/// zero.
    	/// </summary>
    	private int _status = 0;
    	private string _map_name;
    	private string _map_path;
    	private int _area_id = 0;
    	private int _width = 0;
    	private int _height = 0;
        #endregion
        
        public AccMap()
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
        public string map_name
        { 
        	get { return _map_name; }
            set { _map_name = value; } 
        }
        public string map_path
        { 
        	get { return _map_path; }
            set { _map_path = value; } 
        }
        public int area_id
        { 
        	get { return _area_id; }
            set { _area_id = value; } 
        }
        public int width
        { 
        	get { return _width; }
            set { _width = value; } 
        }
        public int height
        { 
        	get { return _height; }
            set { _height = value; } 
        }

        /// <summary>
        /// MemberwiseClone is enough for an independent copy, because every field is a string, int
        /// or nullable DateTime.
        /// </summary>
        public AccMap Copy()
        {
            return (AccMap)this.MemberwiseClone();
        }

    }
}

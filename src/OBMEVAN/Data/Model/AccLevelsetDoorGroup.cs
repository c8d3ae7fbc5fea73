/*
 * Serializable link record tying an access level to one door, with the door's device id, an
 * accdoor_no_exp value and a time segment id. Every id defaults to 0, and the class only stores
 * and copies values.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccLevelsetDoorGroup
    {
    	
    	#region private definition
    	private int _id;
    	private int _acclevelset_id = 0;
    	private int _accdoor_id = 0;
        private int _accdoor_no_exp = 0;
    	private int _accdoor_device_id = 0;
    	private int _level_timeseg_id = 0;
        #endregion
        
        public AccLevelsetDoorGroup()
        {
        }
        public int id
        { 
        	get { return _id; }
            set { _id = value; } 
        }
        public int acclevelset_id
        { 
        	get { return _acclevelset_id; }
            set { _acclevelset_id = value; } 
        }
        public int accdoor_id
        { 
        	get { return _accdoor_id; }
            set { _accdoor_id = value; } 
        }
        public int accdoor_no_exp
        {
            get { return _accdoor_no_exp; }
            set { _accdoor_no_exp = value; }
        }
        public int accdoor_device_id
        { 
        	get { return _accdoor_device_id; }
            set { _accdoor_device_id = value; } 
        }
        public int level_timeseg_id
        { 
        	get { return _level_timeseg_id; }
            set { _level_timeseg_id = value; } 
        }

        /// <summary>
        /// Because every field is an int, this shallow copy shares nothing with the original.
        /// </summary>
        public AccLevelsetDoorGroup Copy()
        {
            return (AccLevelsetDoorGroup)this.MemberwiseClone();
        }

    }
}

/*
 * Serializable link record assigning one employee to one access level, plus a free-form Tag
 * object.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccLevelsetEmp
    {
    	
    	#region private definition
    	private int _id;
    	private int _acclevelset_id = 0;
    	private int _employee_id = 0;
        #endregion
        
        public AccLevelsetEmp()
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
        public int employee_id
        { 
        	get { return _employee_id; }
            set { _employee_id = value; } 
        }
        public object Tag { get; set; }

        /// <summary>
        /// The copy shares the same Tag object, because MemberwiseClone copies only its reference.
        /// </summary>
        public AccLevelsetEmp Copy()
        {
            return (AccLevelsetEmp)this.MemberwiseClone();
        }

    }
}

/*
 * Serializable record of one logged action, with get/set properties for its time, user id, content
 * type id, object id, a text form of that object, a flag and a change message.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class ActionLog
    {
        private int _id;
        private DateTime? _action_time;
         /// <summary>
         /// The integer ids and the flag start at 0, so an unfilled entry reads as 0 rather than
         /// null.
         /// </summary>
         private int _user_id=0;
        private int _content_type_id=0;
        private int _object_id=0;
        private string _object_repr;
        private int _action_flag=0;
		private string _change_message;
		
		public ActionLog()
		{}
        #region Model
		public int id
		{
			set{ _id=value;}
			get{return _id;}
		}
        public DateTime? action_time
        {
            set { _action_time = value; }
            get { return _action_time; }
        }
		public int user_id
		{
			set{ _user_id=value;}
			get{return _user_id;}
		}
		public int content_type_id
		{
			set{ _content_type_id=value;}
			get{return _content_type_id;}
		}
		public int object_id
		{
			set{ _object_id=value;}
			get{return _object_id;}
		}
		public string object_repr
		{
			set{ _object_repr=value;}
			get{return _object_repr;}
		}
		public int action_flag
		{
			set{ _action_flag=value;}
			get{return _action_flag;}
		}
		public string change_message
		{
			set{ _change_message=value;}
			get{return _change_message;}
		}
        public ActionLog Copy()
        {
            return (ActionLog)this.MemberwiseClone();
        }
		#endregion Model

	}
}

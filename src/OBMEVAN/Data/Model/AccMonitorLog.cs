/*
 * Serializable record of one monitored access event. It stores when the event happened, the pin
 * and card involved, the device by id, serial number and name, the event point, and codes for
 * verification, state and event type. The class stores values, copies itself and formats a short
 * summary line in ToString.
 */
using System;
namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AccMonitorLog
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
    	private int _log_tag = 0;
        /// <summary>
        /// time is nullable, and ToString writes an empty Time value when it is null.
        /// </summary>
        private DateTime? _time;
        private string _pin;
        private string _card_no;
        private int _device_id = 0;
        private string _device_sn;
        private string _device_name;
        private string _event_point_name;
        /// <summary>
        /// verified starts at 200 rather than 0, while state, event_type and event_point_type have
        /// no initializer and default to 0.
        /// </summary>
        private int _verified = 200;
        private int _state;
        private int _event_type;
        /// <summary>
        /// Unlike the other string fields, description starts as string.Empty rather than null, so
        /// a new instance can be read without a null check.
        /// </summary>
        private string _description=string.Empty;
        private int _event_point_type;
        private int _event_point_id=0;
        #endregion
        public string event_point_name
        {
            get { return _event_point_name; }
            set { _event_point_name = value; }
        }
        /// <summary>
        /// 事件点描述
        /// </summary>
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// 事件点类型
        /// </summary>
        public int event_point_type
        {
            get { return _event_point_type; }
            set { _event_point_type = value; }
        }
        /// <summary>
        /// 事件点ID
        /// </summary>
        public int event_point_id
        {
            get { return _event_point_id; }
            set { _event_point_id = value; }
        }
        public AccMonitorLog()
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
        public int log_tag
        { 
        	get { return _log_tag; }
            set { _log_tag = value; } 
        }
        public DateTime? time
        { 
        	get { return _time; }
            set { _time = value; } 
        }
        public string pin
        { 
        	get { return _pin; }
            set { _pin = value; } 
        }
        public string card_no
        { 
        	get { return _card_no; }
            set { _card_no = value; } 
        }
        public int device_id
        { 
        	get { return _device_id; }
            set { _device_id = value; } 
        }
        public string device_sn
        { 
        	get { return _device_sn; }
            set { _device_sn = value; } 
        }
        public string device_name
        { 
        	get { return _device_name; }
            set { _device_name = value; } 
        }
        public int verified
        { 
        	get { return _verified; }
            set { _verified = value; } 
        }
        public int state
        { 
        	get { return _state; }
            set { _state = value; } 
        }
        public int event_type
        { 
        	get { return _event_type; }
            set { _event_type = value; } 
        }
        /// <summary>
        /// 复制当前对象
        /// </summary>
        public AccMonitorLog Copy()
        {
            // All fields are strings, ints or nullable DateTime, so this shallow clone can be
            // changed without touching the original.
            return (AccMonitorLog)this.MemberwiseClone();
        }
        public override string ToString()
        {
            // The summary puts device_name under the Alias label and formats time as 24-hour
            // yyyy-MM-dd HH:mm:ss. Null pin, card_no or device_name print as empty text. With time
            // null, pin "12", card_no "34" and no device_name, the result is
            // "Time=,Pin=12,CardNo=34,Alias=". Event codes and the description are not included.
            return string.Format("Time={0},Pin={1},CardNo={2},Alias={3}",
                 time == null ? "" : this.time.Value.ToString("yyyy-MM-dd HH:mm:ss"),
                 pin,
                 card_no,
                 device_name
                );
        }
    }
}

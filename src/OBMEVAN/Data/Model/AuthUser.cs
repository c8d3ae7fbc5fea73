/*
 * Serializable login-user record holding an id, user name, remark, password text, status, role id
 * and last login time. Each value is read and written through a plain property, and Copy produces
 * a memberwise clone.
 */
using System;

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 登录用户
    /// </summary>
    [Serializable]
    public class AuthUser
    {
        private int _id;
        private string _username;
        private string _remark;
        private string _password;
        /// <summary>
        /// Status and RoleID start at 0, so a user built without them reads as status 0 and role 0.
        /// </summary>
        private int _status = 0;
        private int _roleID = 0;

        /// <summary>
        /// 上一次登录资料库时间
        /// </summary>
        private DateTime? _last_login = DateTime.Now;
        /// <summary>
        /// Constructing an AuthUser sets _last_login to the local clock time at that moment.
        /// last_login is therefore not null on a fresh object unless a caller assigns null, and a
        /// read cannot tell a stored value from this default.
        /// </summary>
        public AuthUser()
        { }
        #region Model

        public int id
        {
            set { _id = value; }
            get { return _id; }
        }

        public string username
        {
            set { _username = value; }
            get { return _username; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        /// <summary>
        /// 用户密码
        /// </summary>
        public string password
        {
            set { _password = value; }
            get { return _password; }
        }

        /// <summary>
        /// 用户状态
        /// </summary>
        public int Status
        {
            set { _status = value; }
            get { return _status; }
        }

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleID
        {
            set { _roleID = value; }
            get { return _roleID; }
        }

        /// <summary>
        /// 上一次登录资料库时间
        /// </summary>
        public DateTime? last_login
        {
            set { _last_login = value; }
            get { return _last_login; }
        }

        public AuthUser Copy()
        {
            return (AuthUser)this.MemberwiseClone();
        }

        #endregion Model
       
    }
}

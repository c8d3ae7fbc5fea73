/*
 * Serializable group record with an id, a name, a permission string and a remark, each behind a
 * plain get/set property. The permission text is stored as given and is not parsed here. Copy
 * returns a memberwise clone whose four fields are value types or immutable strings.
 */
using System;

namespace OBMEVAN.Data.Model
{
    [Serializable]
    public class AuthGroup
    {
        private int _id;
        private string _name;
        private string _permission;
        /// <summary>
        /// 备注,变量保存数据库中用户的角色模式描述
        /// </summary>
        private string _remark;
        public AuthGroup()
        { }
        #region Model
        public int id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Permission
        {
            set { _permission = value; }
            get { return _permission; }
        }

        /// <summary>
        /// 备注,变量保存数据库中用户的角色模式描述
        /// </summary>
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }

        public AuthGroup Copy()
        {
            return (AuthGroup)this.MemberwiseClone();
        }
        #endregion Model

    }
}

namespace OBMEVAN.Data.Model
{
    /// <summary>
    /// 存放一些全局变量
    /// </summary>
    public class Global
    {
        /// <summary>
        /// Static fields are shared by the whole process, so every caller sees the same current
        /// user and scope.
        /// </summary>
        public static int AdminID;
        public static int AdminRoleID;

        /// <summary>
        /// 角色模块权限类型-新增
        /// </summary>
        public const int add = 1;

        /// <summary>
        /// 角色模块权限类型-删除
        /// </summary>
        public const int delete = 2;

        /// <summary>
        /// 角色模块权限类型-修改
        /// </summary>
        public const int modify = 3;

        /// <summary>
        /// 当前登录用户
        /// </summary>
        static AuthUser m_sysUser = new AuthUser();

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public static AuthUser SysUserInfo
        {
            get
            {
                return m_sysUser;
            }

            set
            {
                m_sysUser = value;
            }
        }

        /// <summary>
        /// Areas, Depts and UserPermission start empty and stay empty until login code fills them.
        /// </summary>
        public static string Areas = string.Empty;

        /// <summary>
        /// 角色模块权限-系统管理
        /// </summary>
        public const int systemManager = 5; //系统管理

        //登录用户授权的部门编码
        public static string Depts =string.Empty;

        public static string UserPermission = string.Empty;
    }
}

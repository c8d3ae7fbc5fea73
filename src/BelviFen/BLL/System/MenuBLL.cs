using BelviFen.Entities;

namespace BelviFen.BLL.System
{
    public class MenuBLL
    {
        /// <summary>
        /// The menu the attendance program opened the current form from; it sets this first.
        /// </summary>
        public static SysMenu CurrentMenu { get; set; }
    }
}

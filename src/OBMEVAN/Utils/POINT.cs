using System.Runtime.InteropServices;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 定义Point结构
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        public int X;

        /// <summary>
        /// 纵坐标
        /// </summary>
        public int Y;
    }
}

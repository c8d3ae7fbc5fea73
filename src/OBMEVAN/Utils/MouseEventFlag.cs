using System;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Members combine with bitwise OR; for a left click, LeftDown | LeftUp = 0x0006. 0x0200 and
    /// 0x0400 have no member here.
    /// </summary>
    [Flags]public enum MouseEventFlag : uint
    {
        /// <summary>
        /// 移动鼠标
        /// </summary>
        Move       = 0x0001,//1 移动鼠标 
        /// <summary>
        /// 鼠标左按钮按下
        /// </summary>
        LeftDown   = 0x0002,//2 模仿鼠标左键按下 
        /// <summary>
        /// 鼠标左按钮松开
        /// </summary>
        LeftUp     = 0x0004,//4 模仿鼠标左键抬起 
        /// <summary>
        /// 鼠标右按钮按下
        /// </summary>
        RightDown  = 0x0008,//8 模仿鼠标右键按下 
        /// <summary>
        /// 鼠标右按钮松开
        /// </summary>
        RightUp    = 0x0010,//16鼠标右键抬起 
        /// <summary>
        /// 鼠标中按钮按下
        /// </summary>
        MiddleDown = 0x0020,//32 模仿鼠标中键按下 
        /// <summary>
        /// 鼠标中按钮松开
        /// </summary>
        MiddleUp   = 0x0040,//64 模仿鼠标中键抬起 
        /// <summary>
        /// 鼠标X键按下
        /// </summary>
        XDown      = 0x0080,//128模仿鼠标X键按下 
        /// <summary>
        /// 鼠标X键松开
        /// </summary>
        XUp        = 0x0100,//256模仿鼠标X键抬起 
        /// <summary>
        /// 鼠标Wheel滚动
        /// </summary>
        Wheel      = 0x0800,//2048 鼠标中键滚动 
       
        /// <summary>
        /// Combined with Move and Absolute rather than used alone.
        /// </summary>
        VirtualDesk = 0x4000,//16384模仿鼠标移动(全屏) 
        /// <summary>
        /// 绝对坐标移动,缺少此标志将相对于屏幕坐标
        /// </summary>
        Absolute    = 0x8000 //32768模仿鼠标移动(屏幕坐标)
    }
}

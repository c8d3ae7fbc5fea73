namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// Label is 0, so it can't be tested with a bitwise AND. Compare it for equality instead.
    /// </summary>
    public enum ICellShowType
    {
        /// <summary>
        /// 显示文本
        /// </summary>
        Label = 0,
        /// <summary>
        /// 显示图片
        /// </summary>
        Image = 0x01,
        /// <summary>
        /// 显示图片跟文本
        /// </summary>
        LableAndImage = 0x02,
        /// <summary>
        /// 可编辑
        /// </summary>
        TextBox = 0x04,
        /// <summary>
        /// 下拉框
        /// </summary>
        Combox = 0x08
    }
}

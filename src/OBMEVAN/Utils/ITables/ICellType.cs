namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 单元格的类型
    /// </summary>
    public enum ICellType
    {
        /// <summary>
        /// Plain sequential values, not bit flags, so compare with equality.
        /// </summary>
        RowCell = 0,//表示当前单元格存储的数据为一行数据
        ColumnCell = 1,//表示当前单元格存储的数据为一列数据
        TitleCell = 2//表示当前单元格存储的数据为表格头部数据
    }
}

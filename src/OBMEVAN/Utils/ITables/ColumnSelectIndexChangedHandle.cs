namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 当表格选择列的索引发生改变的时候的回调函数
    /// </summary>
    /// <param name="table">当前设置索引的表格</param>
    /// <param name="selectCell">索引改变时选择的列</param>
    public delegate void ColumnSelectIndexChangedHandle(ITable table, ITableCell selectCell);//当列选择索引改变时所触发的委托
}

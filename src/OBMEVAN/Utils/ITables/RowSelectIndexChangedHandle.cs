namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 当表格选择行的索引发生改变的时候的回调函数
    /// </summary>
    /// <param name="table">当前设置索引的表格</param>
    /// <param name="selectRow">索引改变时选择的行</param>
    public delegate void RowSelectIndexChangedHandle(ITable table, ITableRow selectRow);//当行选择索引改变时所触发的委托
}

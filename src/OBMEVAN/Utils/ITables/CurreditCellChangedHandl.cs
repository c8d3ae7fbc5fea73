namespace OBMEVAN.Utils.ITables
{
    //当编辑的时候选择的单元格所处的回调函数
    public delegate void CurrEditCellChangedHandl(ITableCell currCell);//当编辑所选择的单元格改变时出发的委托
}

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 设置获取当前页回调
    /// </summary>
    /// <param name="pageSet">分页对象的数据集</param>
    public delegate void GetCurrPageDatahandle(PageDateSet pageSet);
}

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 是否需要刷新的回调函数
    /// </summary>
    /// <param name="isRefresh">刷新</param>
    public delegate void IsRefreshHandle(bool isRefresh);
}

using System.Collections.Generic;

namespace OBMEVAN.Data.IDAL.PullSDK
{
    /// <summary>
    /// A table on a device, one T a row: what each data service of MachinesManager.Data offers.
    /// </summary>
    public interface IDeviceTable<T>
    {
        int Add(T model);

        int Add(List<T> list);

        List<T> GetList(ref int ret);

        List<T> GetList(string filter, string options, ref int ret);

        int GetAllCount();

        int GetAllCount(string filter, string options);

        int Delete(T model);

        int Delete(List<T> list);

        int Delete();
    }
}

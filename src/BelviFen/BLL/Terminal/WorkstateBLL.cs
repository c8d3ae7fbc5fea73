/*
 * Loads every work state with DBHelper's HQL query, ordered by id, as NHibernate's own list.
 */
using System.Collections.Generic;
using BelviFen.Entities.Terminals;

namespace BelviFen.BLL.Terminal
{
    public class WorkstateBLL
    {
        public IList<Workstate> GetAllWorkstate()
        {
            return DBHelper.GetEntities<Workstate>("from Workstate w order by w.id", null);
        }
    }
}

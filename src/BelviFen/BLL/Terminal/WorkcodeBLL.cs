/*
 * Loads every work code with DBHelper's HQL query, ordered by id, as NHibernate's own list.
 */
using System.Collections.Generic;
using BelviFen.Entities.Terminals;

namespace BelviFen.BLL.Terminal
{
    public class WorkcodeBLL
    {
        public IList<Workcode> GetAllWorkcode()
        {
            return DBHelper.GetEntities<Workcode>("from Workcode w order by w.id", null);
        }
    }
}

/*
 * Loads every pay code with DBHelper's HQL query, ordered by id, copied into a new List.
 */
using System.Collections.Generic;
using BelviFen.Entities.Attendance;

namespace BelviFen.BLL.System
{
    public class PaycodeBLL
    {
        public List<Paycode> GetAllPaycode()
        {
            return new List<Paycode>(DBHelper.GetEntities<Paycode>("from Paycode p order by p.id", null));
        }
    }
}

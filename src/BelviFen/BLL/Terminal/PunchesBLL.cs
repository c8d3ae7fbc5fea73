using System;
using System.Collections;
using System.Collections.Generic;
using BelviFen.Entities.Terminals;

namespace BelviFen.BLL.Terminal
{
    public class PunchesBLL
    {
        /// <summary>
        /// Whether the employee already has a punch at this time.
        /// </summary>
        public bool IsPunchesExist(int employeeId, DateTime punchTime)
        {
            Hashtable parameters = new Hashtable();
            parameters.Add("employeeId", employeeId);
            parameters.Add("punchTime", punchTime);
            return DBHelper.GetEntitie<Punches>("from Punches p where p.employee.id=:employeeId and p.punch_time=:punchTime", parameters) != null;
        }

        /// <summary>
        /// Writes the punches in one transaction; throws when they could not be written.
        /// </summary>
        public void BatchCreatePunhces(List<object> punches)
        {
            if (!DBHelper.BatchAddEntity(punches))
            {
                throw new InvalidOperationException("The punches could not be written.");
            }
        }
    }
}

using System.Collections;
using System.Data;
using NHibernate;
using BelviFen.Entities.HR;

namespace BelviFen.BLL.HR
{
    public class EmployeeBLL
    {
        /// <summary>
        /// The employee with this PIN, or null.
        /// </summary>
        public Employee GetEmployeeByPin(string pin)
        {
            Hashtable parameters = new Hashtable();
            parameters.Add("emp_pin", pin);
            return DBHelper.GetEntitie<Employee>("from Employee a where a.emp_pin=:emp_pin", parameters);
        }

        /// <summary>
        /// The rows of an SQL query on the attendance database; the columns take any value, so a
        /// caller can put display texts in them.
        /// </summary>
        public DataTable GetEmplooyeeWithDataTable(string sql)
        {
            DataTable table = new DataTable();
            using (ISession session = DBHelper.GetInstance().OpenSession())
            using (IDbCommand command = session.Connection.CreateCommand())
            {
                command.CommandText = sql;
                using (IDataReader reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        table.Columns.Add(reader.GetName(i), typeof(object));
                    }
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
            }
            return table;
        }
    }
}

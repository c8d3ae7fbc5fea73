namespace BelviFen.Entities.HR
{
    /// <summary>
    /// The name parts of an employee (columns of hr_employee).
    /// </summary>
    public class EmployeeName
    {
        public string emp_firstname { get; set; }
        public string emp_lastname { get; set; }

        public string Fullname
        {
            get { return (emp_firstname + " " + emp_lastname).Trim(); }
        }
    }
}

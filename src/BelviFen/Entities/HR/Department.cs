namespace BelviFen.Entities.HR
{
    /// <summary>
    /// A department (hr_department).
    /// </summary>
    public class Department
    {
        public int id { get; set; }
        public int dept_code { get; set; }
        public string dept_name { get; set; }
        public int dept_parentcode { get; set; }
        public int dept_operationmode { get; set; }
        public Company company { get; set; }
        /// <summary>
        /// 1 for the company's default department.
        /// </summary>
        public int defaultDepartment { get; set; }
    }
}

namespace BelviFen.Entities.HR
{
    /// <summary>
    /// A company (hr_company); departments belong to one.
    /// </summary>
    public class Company
    {
        public int id { get; set; }
    }
}

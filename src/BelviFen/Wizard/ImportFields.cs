using System;

namespace BelviFen.Wizard
{
    /// <summary>
    /// Holds a display label, a data field name and an integer Excel column, with no checks.
    /// </summary>
    public class ImportFields
    {
        public String DisplayText { get; set; }
        public String DataFieldName { get; set; }
        public int ExcelCol { get; set; }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace BelviFen.Global.Utilities
{
    public static class ExportBase
    {
        /// <summary>
        /// Writes the table as text, one line per row, cells joined by the separator, the column
        /// captions first when showHeader is set. A file that can't be written throws to the caller.
        /// </summary>
        public static bool ExportData(DataTable table, string fileName, string separator, bool showHeader)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, Encoding.UTF8))
            {
                if (showHeader)
                {
                    List<string> captions = new List<string>();
                    foreach (DataColumn column in table.Columns)
                        captions.Add(column.Caption);
                    writer.WriteLine(string.Join(separator, captions));
                }
                foreach (DataRow row in table.Rows)
                    writer.WriteLine(string.Join(separator, row.ItemArray));
            }
            return true;
        }
    }
}

using System;
using System.Data;
using System.Globalization;
using System.IO;
using NPOI.SS.UserModel;
using BelviFen.Log;

namespace BelviFen.Global.Utilities
{
    /// <summary>
    /// Reads an import file into a table of text cells, one row per line or sheet row, the header
    /// included; columns are added as far as the widest row goes.
    /// </summary>
    public static class ImportBase
    {
        /// <summary>
        /// The first sheet of an xls or xlsx file; null with errorMsg set when it can't be read.
        /// </summary>
        public static DataTable ImportFromExcel(string fileName, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                IWorkbook workbook;
                using (FileStream stream = File.OpenRead(fileName))
                    workbook = WorkbookFactory.Create(stream);
                ISheet sheet = workbook.GetSheetAt(0);
                DataTable table = new DataTable();
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    string[] cells = new string[row == null ? 0 : Math.Max(0, (int)row.LastCellNum)];
                    for (int c = 0; c < cells.Length; c++)
                        cells[c] = CellText(row.GetCell(c));
                    AddRow(table, cells);
                }
                return table;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                LogHelper.Error(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// A text or CSV file, each line split at the separator; null with errorMsg set when it can't
        /// be read.
        /// </summary>
        public static DataTable ImportText(string fileName, string separator, out string errorMsg)
        {
            errorMsg = string.Empty;
            try
            {
                DataTable table = new DataTable();
                foreach (string line in File.ReadAllLines(fileName))
                    AddRow(table, line.Split(new[] { separator }, StringSplitOptions.None));
                return table;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                LogHelper.Error(ex.Message);
                return null;
            }
        }

        static void AddRow(DataTable table, string[] cells)
        {
            while (table.Columns.Count < cells.Length)
                table.Columns.Add();
            table.Rows.Add(cells);
        }

        static string CellText(ICell cell)
        {
            if (cell == null)
                return string.Empty;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                        return cell.DateCellValue.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    return cell.NumericCellValue.ToString(CultureInfo.InvariantCulture);
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                default:
                    return string.Empty;
            }
        }
    }
}

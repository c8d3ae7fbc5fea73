/*
 * Writes a DataGridView to a UTF-8 comma-separated file: one line of column header texts, then one
 * line per grid row. It returns false if anything throws.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// 导出数据到csv文件
    /// </summary>
    public class OutToCSV
    {
        public static bool GridViewOutToCSV(DataGridView lvGV, string fileName)
        {

            try
            {
                // The file is created or emptied before the grid is checked. A null grid or a grid
                // with no rows leaves an empty file and still returns true.
                StreamWriter fp = new StreamWriter(fileName, false, Encoding.UTF8);
                if (lvGV != null && lvGV.Rows.Count > 0)
                {
                    StringBuilder str = new StringBuilder();
                    for (int i = 0; i < lvGV.Columns.Count - 1; i++)
                    {
                        str.Append(lvGV.Columns[i].HeaderText + ",");
                    }
                    str.Append(lvGV.Columns[lvGV.Columns.Count - 1].HeaderText);
                    str.Append("\r\n");
                    for (int i = 0; i < lvGV.Rows.Count; i++)
                    {
                        for (int j = 0; j < lvGV.Rows[i].Cells.Count - 1; j++)
                        {
                            // Commas inside values become dashes so the fields stay separate, so
                            // "1,200" is written as "1-200". A null cell is written as a space.
                            if (lvGV.Rows[i].Cells[j].Value != null)
                                str.Append(lvGV.Rows[i].Cells[j].Value.ToString().Replace(",", "-") + ",");
                            else
                                str.Append(" ,");
                        }
                        if (lvGV.Rows[i].Cells[lvGV.Rows[i].Cells.Count - 1].Value != null)
                            str.Append(lvGV.Rows[i].Cells[lvGV.Rows[i].Cells.Count - 1].Value.ToString().Replace(",", "-") + "\r\n");
                        else
                            str.Append(" \r\n");
                        // The buffer is written to disk after rows 0, 100, 200 and so on, so
                        // memory holds about a hundred rows at most. The final write below sends
                        // whatever is left.
                        if (i % 100 == 0)
                        {
                            fp.Write(str.ToString());
                            str = new StringBuilder();
                        }

                    }
                    fp.Write(str.ToString());

                }
                fp.Flush();
                fp.Close();
                fp = null;

            }

            catch
            {
                return false;

            }

            return true;
        }
    }
}

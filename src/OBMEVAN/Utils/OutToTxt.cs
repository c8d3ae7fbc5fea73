/*
 * Writes a DataGridView or a DataTable to a text file as comma-separated lines: a header line, a
 * blank line, then one line per row. Both methods use the same buffered loop and return false only
 * when an exception is thrown.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;

namespace OBMEVAN.Utils
{
	/// <summary>
	/// 将DataGridView或DataTable的数据保存成文件
	/// </summary>
	public class OutToTxt
	{

		public static bool GridViewOutToTxt(DataGridView lvGV, string fileName)
		{
			try
			{
				// A null or empty source creates no file and leaves any existing file as it was,
				// yet the method still returns true.
				if (lvGV != null && lvGV.Rows.Count > 0)
				{
					StringBuilder str = new StringBuilder();
					StreamWriter fp = new StreamWriter(fileName);
					for (int i = 0; i < lvGV.Columns.Count - 1; i++)
					{
						str.Append(lvGV.Columns[i].HeaderText + ",");
					}
					str.Append(lvGV.Columns[lvGV.Columns.Count - 1].HeaderText);
					str.Append("\r\n");
					str.Append("\r\n");
					for (int i = 0; i < lvGV.Rows.Count; i++)
					{

						for (int j = 0; j < lvGV.Rows[i].Cells.Count - 1; j++)
						{
							// Values are written unchanged, commas included. A null cell becomes
							// an empty field, but a null last cell becomes a single space.
							if (lvGV.Rows[i].Cells[j].Value != null)
								str.Append(lvGV.Rows[i].Cells[j].Value.ToString() + ",");
							else
								str.Append(",");
						}
						if (lvGV.Rows[i].Cells[lvGV.Rows[i].Cells.Count - 1].Value != null)
							str.Append(lvGV.Rows[i].Cells[lvGV.Rows[i].Cells.Count - 1].Value.ToString());
						else
							str.Append(" ");
						str.Append("\r\n");
						// The buffer is written after rows 0, 1000, 2000 and so on. The emptiness
						// check after the loop skips a final write when nothing is left.
						if (i % 1000 == 0)
						{
							fp.Write(str.ToString());
							str = new StringBuilder();
						}

					}
					if (!string.IsNullOrEmpty(str.ToString()))
					{
						fp.Write(str.ToString());
					}

					fp.Flush();
					fp.Close();
				}


			}
			catch
			{
				return false;
			}
			return true;
		}
		public static bool DataTableOutToTxt(DataTable lvGV, string fileName)
		{
			try
			{
				if (lvGV != null && lvGV.Rows.Count > 0)
				{
					StringBuilder str = new StringBuilder();
					StreamWriter fp = new StreamWriter(fileName);
					for (int i = 0; i < lvGV.Columns.Count - 1; i++)
					{
						str.Append(lvGV.Columns[i].ColumnName + ",");
					}
					str.Append(lvGV.Columns[lvGV.Columns.Count - 1].ColumnName);
					str.Append("\r\n");
					str.Append("\r\n");
					for (int i = 0; i < lvGV.Rows.Count; i++)
					{

						for (int j = 0; j < lvGV.Columns.Count - 1; j++)
						{
							// A null column value comes back as DBNull, whose ToString is empty,
							// so it gives an empty field. Reading by column count covers every
							// column of each row.
							if (!string.IsNullOrEmpty(lvGV.Rows[i][j].ToString()))
								str.Append(lvGV.Rows[i][j].ToString() + ",");
							else
								str.Append(",");
						}
						if (!string.IsNullOrEmpty(lvGV.Rows[i][lvGV.Columns.Count - 1].ToString()))
							str.Append(lvGV.Rows[i][lvGV.Columns.Count - 1].ToString());
						else
							str.Append(" ");
						str.Append("\r\n");
						if (i % 1000 == 0)
						{
							fp.Write(str.ToString());
							str = new StringBuilder();
						}

					}
					if (!string.IsNullOrEmpty(str.ToString()))
					{
						fp.Write(str.ToString());
					}

					fp.Flush();
					fp.Close();
				}


			}
			catch
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Holds a table's rows in display order, keeping each row's RowIndex equal to its list position
 * and stacking rows below the column header. Tracks one selected row, painted by setting cell
 * BackColor to SelectColor and restored to the table's CellBackColor. The highlight covers the
 * whole row, or only CurrSelectCell when FullRowSelect is off. Selecting a different row, or
 * clearing the selection, raises SelectIndexChanged with the table and the new row or null.
 * Refresh applies CellSpan and RowSpan merges by hiding covered cells and enlarging the spanning
 * cell, then redraws the table.
 */
using System.Collections;
using System.Drawing;
using System;

namespace OBMEVAN.Utils.ITables
{
    public class ITableRowCollection
    {
        /// <summary>
        /// Raised with the table and the newly selected row, or null once the selection is cleared;
        /// reselecting the current row raises nothing.
        /// </summary>
        public event RowSelectIndexChangedHandle SelectIndexChanged;

        private ArrayList _rows = new ArrayList();//存储当前表格的行数据的集合
        private ITable _table = null;//当前表格对象
        /// <summary>
        /// -1 means no row is selected; kept in step with _selectRow.
        /// </summary>
        private int _selectIndex = -1;//当前选择行的索引
        private bool _fullRowSelect = true;//是否选择整行
        private Color _selectColor = Color.Blue;//选择行的颜色，默认为蓝色
        private ITableRow _selectRow = null;//选择的行
        /// <summary>
        /// Used only when FullRowSelect is off, as the single cell whose colour is restored when
        /// the selection moves or clears.
        /// </summary>
        private ITableCell _currSelectCell = null;//当前选择的单元格

        /// <summary>
        /// 表格行对象集合的构造函数
        /// </summary>
        /// <param name="table"></param>
        public ITableRowCollection(ITable table)
        {
            _table = table;
        }

        /// <summary>
        /// 当前表格对象
        /// </summary>
        public ITable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// 添加一行数据
        /// </summary>
        public int Add()
        {
            ITableRow row = new ITableRow(_table);
            row.RowIndex = _rows.Count;
            _rows.Add(row);

            // Without a table or without columns, the row gets no cells and no position.
            if (_table != null && _table.Columns.Count > 0)
            {
                row.X = _table.Columns.X;
                // Y = index × table CellHeight + first column's height + Columns.Y. For example,
                // the third row (index 2) with CellHeight 20, header 25 and Columns.Y 0 gets Y =
                // 65.
                row.Y = (_rows.Count - 1) * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                // Each column gets one new cell, carrying that column's Name and the table's row
                // height.
                for (int i = 0; i < _table.Columns.Count; i++)
                {
                    ITableCell cell = new ITableCell();
                    cell.CellHeight = _table.CellHeight;
                    cell.ColumnName = _table.Columns[i].Name;
                    row.Add(cell);
                }
            }
            return _rows.Count - 1;
        }

        /// <summary>
        /// 添加一行数据
        /// </summary>
        /// <param name="row"></param>
        public void Add(ITableRow row)
        {
            // A row already in the collection is ignored, so adding it twice keeps its index and
            // position.
            if (!_rows.Contains(row))
            {
                row.RowIndex = _rows.Count;
                if (_table != null && _table.Columns.Count > 0)
                {
                    row.X = _table.Columns.X;
                    // Same stacking formula as Add(), but computed before the row is appended, so
                    // _rows.Count already is the new index; the row's own cells are kept as given.
                    row.Y = _rows.Count * _table.CellHeight + _table.Columns[0].CellHeight + _table.Columns.Y;
                }
                _rows.Add(row);
            }
        }

        /// <summary>
        /// 获取或设置当前选择的单元格
        /// </summary>
        public ITableCell CurrSelectCell
        {
            get { return _currSelectCell; }
            // This class only restores and clears this cell; setting it repaints nothing.
            set { _currSelectCell = value; }
        }

        /// <summary>
        /// 获取或设置当前表格选择的行的颜色
        /// </summary>
        public Color SelectColor
        {
            get { return _selectColor; }
            // Takes effect on the next selection; a row already painted keeps its old colour.
            set { _selectColor = value; }
        }

        /// <summary>
        /// 获取或设置 是否选择整行
        /// </summary>
        public bool FullRowSelect
        {
            get { return _fullRowSelect; }
            set
            {
                if (_fullRowSelect != value)
                {
                    // Clears before flipping the flag so the old mode decides what is restored:
                    // the whole row in full-row mode, only CurrSelectCell in cell mode.
                    ClearSelect();
                    _fullRowSelect = value;
                }
            }
        }

        /// <summary>
        /// 选择的行
        /// </summary>
        public int SelectIndex
        {
            get { return _selectIndex; }
            set
            {
                // Without a table the assignment is ignored.
                if (_table != null)
                {
                    // Row and column selection exclude each other, so any column selection is
                    // dropped first.
                    _table.Columns.ClearSelect();
                    if (value >= 0 && value < _rows.Count)//如果索引有效
                    {
                        _selectIndex = value;
                        if (_selectRow != null)//如果选择的行不为空
                        {
                            // Reselecting the same row raises no event; in cell mode only the
                            // previously chosen cell loses its colour.
                            if (_selectRow.RowIndex == _selectIndex)//如果选择的行为当前行
                            {
                                if (!FullRowSelect)//如果不是整行选择
                                {
                                    if (_currSelectCell != null)//如果当前选择的单元格
                                    {
                                        _currSelectCell.BackColor = _table.CellBackColor;
                                        _currSelectCell.Refresh();
                                    }
                                }
                                return;//直接结束代码块
                            }
                            // The previous row gets its cells back to CellBackColor before the new
                            // row is painted.
                            ComeBackSelectRow(_selectRow);
                        }
                        _selectRow = (ITableRow)_rows[_selectIndex];//设置选择的行
                        // In cell mode no cell is painted here; only the row reference and index
                        // change.
                        if (FullRowSelect)//如果是整行选择
                        {
                            for (int i = 0; i < _selectRow.Count; i++)//遍历行中的所有单元格
                            {
                                _selectRow[i].BackColor = _selectColor;//设置当前单元格的选择颜色
                                _selectRow[i].Refresh();//刷新单元格
                            }
                        }
                        if (SelectIndexChanged != null)//如果选择行改变事件不为空
                            SelectIndexChanged(_table, _selectRow);//设置选择行改变事件
                    }
                    else//如果索引无效
                    {
                        // Any index outside 0..Count-1, such as -1, clears the selection and
                        // reports null.
                        ComeBackSelectRow(_selectRow);//重置行(即还原行的颜色)
                        _selectRow = null;//当前选择的行为空
                        _selectIndex = -1;//当前行的索引为-1
                        if (SelectIndexChanged != null)//如果选择行改变事件不为空
                            SelectIndexChanged(_table, _selectRow);//设置选择行改变事件
                    }
                }
            }
        }

        /// <summary>
        /// 清除选择行
        /// </summary>
        public void ClearSelect()
        {
            // Raises SelectIndexChanged with null even when no row was selected.
            ComeBackSelectRow(_selectRow);
            _selectRow = null;
            _selectIndex = -1;
            if (SelectIndexChanged != null)//如果选择行改变事件不为空
                SelectIndexChanged(_table, _selectRow);//设置选择行改变事件
        }

        /// <summary>
        /// 还原当前选择行的颜色为默认颜色
        /// </summary>
        /// <param name="selectRow">要还原的行</param>
        private void ComeBackSelectRow(ITableRow selectRow)
        {
            // A null row restores nothing, which lets ClearSelect run when nothing is selected.
            if (selectRow != null)//如果行不为空
            {
                if (FullRowSelect)//如果整行选择
                {
                    //遍历行中的所有单元格
                    for (int i = 0; i < selectRow.Count; i++)
                    {
                        selectRow[i].BackColor = _table.CellBackColor;//还原当前单元格的背景颜色
                        selectRow[i].Refresh();//刷新当前单元格
                    }
                }
                else//非整行选择
                {
                    if (_currSelectCell != null)//如果当前选择的单元格不为空
                    {
                        _currSelectCell.BackColor = _table.CellBackColor;//还原背景颜色
                        _currSelectCell.Refresh();//刷新当前单元格
                    }
                    _currSelectCell = null;
                }
            }
        }

        /// <summary>
        /// 移除指定行
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            if (index >= 0 && index < _rows.Count)
            {
                ITableRow rm = (ITableRow)_rows[index];
                // Removing the selected row clears the selection; removing a row above it lowers
                // the stored index by one so it still names the same row.
                if (rm == _selectRow)
                    ClearSelect();
                else if (index < _selectIndex)
                    _selectIndex -= 1;
                int startY = rm.Y;
                // Each later row moves up: its RowIndex drops by one and its Y continues from
                // where the removed row began, advancing by each row's first-cell height. For
                // example, removing a row at Y 45 followed by two 20-high rows moves them to Y 45
                // and 65.
                for (int i = index + 1; i < _rows.Count; i++)
                {
                    ITableRow row = (ITableRow)_rows[i];
                    row.RowIndex -= 1;
                    row.Y = startY;
                    startY += row[0].CellHeight;
                }
                rm.Clear();
                _rows.RemoveAt(index);
            }
        }

        /// <summary>
        /// 行的 索引器
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public ITableRow this[int index]
        {
            get
            {
                // Out-of-range indexes return null instead of throwing.
                if (index >= 0 && index < _rows.Count)
                    return (ITableRow)_rows[index];
                else
                    return null;
            }
        }

        /// <summary>
        /// 清除所有行
        /// </summary>
        public void Clear()
        {
            // Restores colours and raises SelectIndexChanged only if a row was selected.
            if (_selectRow != null)
                ClearSelect();
            // Row contents are cleared only when a table is attached; the list itself is always
            // emptied.
            if (_table != null)//表格不为空
            {
                //遍历表格中的所有行
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    if (row != null)
                    {
                        row.Clear();
                    }
                }
            }
            _rows.Clear();
        }

        /// <summary>
        /// 表格中的行数
        /// </summary>
        public int Count
        {
            get { return _rows.Count; }
        }

        /// <summary>
        /// 重置表格中所有行的布局
        /// </summary>
        private void Reset()
        {
            // Refresh calls this first because its merge pass only hides cells and adds to their
            // Width and Height.
            if (_rows.Count > 0)
            {
                for (int i = 0; i < _rows.Count; i++)
                {
                    ITableRow row = _rows[i] as ITableRow;
                    row.ReSet();//重置当前行
                }
            }
        }

        /// <summary>
        /// 刷新所有行（因为当前行的单元格存在合并可能，所以在实现刷新的时候需要处理合并单元格的信息）
        /// </summary>
        public void Refresh()
        {
            // An empty collection returns at once without redrawing the table.
            if (Count > 0)//如果所有行不为空
            {
                Reset();//重置所有行 重新定义所有单元格的布局
                //遍历所有行
                for (int i = 0; i < Count; i++)
                {
                    //遍历当前行的所有列
                    for (int j = 0; j < this[i].Count; j++)
                    {
                        // Cells hidden by an earlier span are skipped, so their own CellSpan and
                        // RowSpan are not applied.
                        if (this[i][j].Visible == true)
                        {
                            ITableCell tableCell = this[i][j];//获取当前列的单元格
                            int startCellIndex = j;//列合并开始的索引
                            int addWidth = 0;//行合并的单元格宽度累计值
                            //当前单元格的列合并数大于1说明当前单元格需要进行列合并操作
                            if (tableCell.CellSpan > 1)
                            {
                                // Hides the CellSpan-1 cells to the right, sums their widths and
                                // moves j past them. For example, CellSpan 3 at j = 1 with
                                // neighbours 50 and 60 wide hides cells 2 and 3, widens the cell
                                // by 110 and continues at j = 4.
                                for (int cSpanIndex = 0; cSpanIndex < tableCell.CellSpan - 1; cSpanIndex++)
                                {
                                    this[i][cSpanIndex + j + 1].Visible = false;//合并的单元格设置为不可见
                                    addWidth += this[i][cSpanIndex + j + 1].Width;//累计宽度
                                }
                                j += tableCell.CellSpan - 1;
                            }
                            tableCell.Width += addWidth;//宽度累加

                            //当前单元格的行合并数大于1说明当前单元格需要进行行合并操作
                            if (tableCell.RowSpan > 1)
                            {
                                // addWidth is reused from here on to sum heights.
                                addWidth = 0;//累计宽度置零
                                for (int rSpanIndex = 1; rSpanIndex < tableCell.RowSpan; rSpanIndex++)
                                {
                                    // Spans past the last row are cut off: RowSpan 3 on row index
                                    // 4 of 6 rows merges only index 5.
                                    if (i + rSpanIndex < Count)
                                    {
                                        //如果当前单元格同时进行了行合并操作
                                        if (tableCell.CellSpan > 1)
                                        {
                                            //进行同时的列合并操作
                                            for (int caSapnIndex = 0; caSapnIndex <= tableCell.CellSpan - 1; caSapnIndex++)
                                            {
                                                // For a block merge every covered column in the
                                                // lower row is hidden, but only the first column's
                                                // height is added, once per row.
                                                this[i + rSpanIndex][caSapnIndex + startCellIndex].Visible = false;
                                                if (caSapnIndex == 0)
                                                {
                                                    addWidth += this[i + rSpanIndex][startCellIndex].Height;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this[i + rSpanIndex][startCellIndex].Visible = false;
                                            addWidth += this[i + rSpanIndex][startCellIndex].Height;
                                        }
                                    }
                                }
                                tableCell.Height += addWidth;
                            }
                        }
                    }
                }
                if (Table != null)
                {
                    // The table is redrawn once, after all merges are applied.
                    _table.Refresh();
                }
            }
        }
    }
}

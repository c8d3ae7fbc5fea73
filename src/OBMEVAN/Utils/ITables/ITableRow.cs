/*
 * One data row of the table: each cell takes its width from the header at the same position and
 * its height from the table, and cells that would run past the header count are dropped. Clicking
 * a cell selects this row through the table's row collection and records the clicked cell as the
 * current one. RowIndex is copied into every cell so each cell knows its row.
 */
namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 行集合(注意:列中列的ColumnIndex编号规则是全表中行共用的)
    /// </summary>
    public class ITableRow : ITableCellCollection
    {
        /// <summary>
        /// 从属表
        /// </summary>
        private ITable _table = null;


        /// <summary>
        /// 行号(唯一,相当于主键)
        /// </summary>
        private int _rowIndex = 0;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="table">从属表</param>
        public ITableRow(ITable table)
            : base(table)
        {
            this._table = table;
        }

        /// <summary>
        /// 从属表
        /// </summary>
        public ITable Table
        {
            get { return this._table; }
        }

        /// <summary>
        /// 添加行中的单元格(不用传递坐标,这里集中管理单元格高度列宽度同步)
        /// </summary>
        /// <param name="cell">单元格</param>
        public override void Add(ITableCell cell)
        {
            int colCount = 0;
            int currCount = Count;
            if (this._table != null)
            {
                colCount = _table.Columns.Count;//总列数
                cell.RowIndex = _rowIndex;//行号(与ColumnIndex相对应的)
                // A cell is accepted only if it fits beside the headers with its span. Example:
                // with 5 columns, CellSpan 1 is accepted while the row holds at most 4 cells, and
                // CellSpan 2 while it holds at most 3. Without a table nothing is added.
                if (currCount <= colCount - cell.CellSpan)//不超过最大值
                {
                    // The width copies the header at the same position, so the row lines up under
                    // the columns.
                    cell.Width = _table.Columns[currCount].CellWidth;
                    cell.CellWidth=cell.Width;
                    cell.CellHeight = _table.CellHeight;
                    cell.Height = cell.CellHeight;
                    cell.BackColor = _table.CellBackColor;
                    cell.CellType = ICellType.RowCell;
                    cell.MouseClick += new System.Windows.Forms.MouseEventHandler(cell_MouseClick);
                    cell.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(cell_MouseDoubleClick);
                    // The first cell draws left, bottom and right edges; later cells omit the left
                    // edge, and no row cell draws a top edge.
                    if (currCount == 0)
                    {
                        cell.CellStyle = ICellStyle.LeftBottomRight;
                    }
                    else
                    {
                        cell.CellStyle = ICellStyle.BottomRight;
                    }
                    cell.Top = this.Y;
                    base.Add(cell);
                }
            }
        }

        void cell_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this._table != null)
            {
                ITableCell cell = sender as ITableCell;
                if (cell != null)
                {
                    if (Contains(cell))
                    {
                        
                        // The row collection's selection is set first. When full-row selection is
                        // off, only the clicked cell is tinted, and then it is recorded as the
                        // current selected cell.
                        this._table.Rows.SelectIndex = this.RowIndex;
                        if (!this._table.Rows.FullRowSelect)
                        {
                            cell.BackColor = this._table.Rows.SelectColor;
                            cell.Refresh();
                        }
                        this._table.Rows.CurrSelectCell = cell;
                    }
                    else
                    {
                        // A sender that is not in this row clears the row selection.
                        _table.Rows.SelectIndex = -1;
                    }
                }
                else
                {
                    _table.Rows.SelectIndex = -1;
                }
            }
        }

        void cell_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            cell_MouseClick(sender, e);
        }


        /// <summary>
        /// 添加单元格文字(注意:用这方法添加,会被自动添加到模板中去，其与模板总列数一致)
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public override ITableCell Add(string Text)
        {
            ITableCell iCell = base.Add(Text);
            return iCell;
        }

        /// <summary>
        /// 行号
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                _rowIndex = value;
                if (Count > 0)
                {
                    // The new number is pushed into every cell already in the row; cells added
                    // later get it in Add.
                    for (int i = 0; i < Count; i++)
                    {
                        this[i].RowIndex = value;
                    }
                }
            }
        }
        //重置
        public void ReSet()
        {
            if (this.Count > 0)
            {
                // Sizes are restored from CellWidth and CellHeight and every cell is made visible
                // again.
                for (int i = 0; i < this.Count; i++)
                {
                    ITableCell cell = this[i];
                    cell.Height = cell.CellHeight;
                    cell.Width = cell.CellWidth;
                    cell.Visible = true;
                }
            }
        }
    }
}

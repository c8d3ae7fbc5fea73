/*
 * The header row of a table, built on the base cell collection: each added header is styled as a
 * column cell with an icon, and every table row is padded with a placeholder cell so rows keep one
 * cell per column. Changes to X, Y or Height and the removal or reordering of headers are mirrored
 * onto the rows, which are stacked below the headers. Selecting a header swaps its icon, clears
 * row selection, can tint the matching cell in every row, and raises SelectIndexChanged. Refresh
 * resets sizes and merges headers whose CellSpan is above 1 by hiding the headers they cover.
 */
using System;
using System.Linq;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 参数列集合(注意:列中列的ColumnIndex编号规则是基于本列集合的)
    /// </summary>
    public class ITableColumns : ITableCellCollection
    {


        /// <summary>
        /// 列选择索引更改事件
        /// </summary>
        public event ColumnSelectIndexChangedHandle SelectIndexChanged;

        /// <summary>
        /// 集合从属表
        /// </summary>
        public ITable Table
        {
            get { return _table; }
        }

        /// <summary>
        /// 从属表
        /// </summary>
        private ITable _table = null;

        /// <summary>
        /// 列高度
        /// </summary>
        private int _height = 21;

        /// <summary>
        /// 列总宽度
        /// </summary>
        private int _width = 0;

        /// <summary>
        /// 记录选中列
        /// </summary>
        private int _selectIndex = -1;

        /// <summary>
        /// 记录选中列
        /// </summary>
        private ITableCell _selectColumn=null;

        /// <summary>
        /// 选中时颜色
        /// </summary>
        private Color _selectColor = Color.Blue;

        /// <summary>
        /// 选择整列
        /// </summary>
        private bool _selectAllColumn=true;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="table">从属表</param>
        public ITableColumns(ITable table)
            : base(table)
        {
            _table = table;
            if (_table != null)
            {
                // The header height starts as the table's default cell height.
                _height = _table.CellHeight;
            }
        }


        /// <summary>
        /// 最左初始位置
        /// </summary>
        public override int X
        {
            get
            {
                return base.X;
            }
            set
            {
                base.X = value;
                if (_table != null)
                {
                    // Every row is moved to the headers' X, so row cells stay under their columns.
                    for (int i = 0; i < _table.Rows.Count; i++)
                    {
                        _table.Rows[i].X = base.X;
                    }
                }
            }
        }



        /// <summary>
        /// 最上初始位置
        /// </summary>
        public override int Y
        {
            get
            {
                return base.Y;
            }
            set
            {
                base.Y = value;
                if (_table != null)
                {
                    for (int i = 0; i < _table.Rows.Count; i++)
                    {
                        // Row i sits below the headers by the header height plus i row heights.
                        // With Y 10, a 21-pixel header and CellHeight 21, row 2 lands at 10 + 21 +
                        // 42 = 73. When rows exist, this reads header 0, so at least one header
                        // must be present.
                        _table.Rows[i].Y = base.Y + _table.Columns[0].CellHeight + i * _table.CellHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 设置列中单元格高度
        /// </summary>
        public int Height
        {
            get { return _height; }
            set
            {
                _height = value;
                for (int i = 0; i < Count; i++)
                {
                    // Both values are set because the cell's CellHeight setter only records the
                    // number and does not resize the control.
                    this[i].CellHeight = _height;
                    this[i].Height = _height;
                }
                if (_table != null)
                {
                    for (int i = 0; i < _table.Rows.Count; i++)
                    {
                        // Rows are stacked again with the same formula as in Y, now with the new
                        // header height.
                        _table.Rows[i].Y = base.Y + _table.Columns[0].CellHeight + i * _table.CellHeight;
                    }
                }
            }
        }

        /// <summary>
        /// 列总宽度
        /// </summary>
        public int Width
        {
            get { return _width; }
        }


        /// <summary>
        /// 添加参数列单元格
        /// </summary>
        /// <param name="cell">需要添加的单元格</param>
        public override void Add(ITableCell cell)
        {
            // Without a table the header is not added at all.
            if (_table != null)
            {
                cell.CellHeight = _height;
                // Width and CellWidth both come from the table's default width, replacing any
                // width already on the cell.
                cell.CellWidth = _table.CellWidth;
                cell.Width = _table.CellWidth;
                // Only the first header draws a left edge; later headers draw top, bottom and
                // right, so the previous header's right edge serves as their left.
                if (this.Count == 0)
                {
                    cell.CellStyle = ICellStyle.TopLeftBottomRight;
                }
                else
                {
                    cell.CellStyle = ICellStyle.TopBottomRgiht;
                }
                cell.BackColor = _table.CellBackColor;
                // ShowImage switches the cell to Image mode, so CellShowType has to be set after
                // it to get text plus icon.
                cell.ShowImage = Resource.column;
                cell.CellShowType = ICellShowType.LableAndImage;
                cell.CellType = ICellType.ColumnCell;
                cell.CanEdit = false;
                // Clicks and double clicks on a header both select the column.
                cell.MouseClick += new System.Windows.Forms.MouseEventHandler(cell_MouseClick);
                cell.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(cell_MouseDoubleClick);
                base.Add(cell);
                #region 设置每列中相同列的行宽度

                // Each row shorter than the new header count gets a placeholder cell named after
                // the column, for example "column_3" for the fourth header; the loop stops at the
                // first row that is already full.
                if (_table.Rows.Count > 0)
                {
                    for (int i = 0; i < _table.Rows.Count; i++)
                    {
                        if (_table.Rows[i].Count < Count)
                        {
                            _table.Rows[i].Add("column_"+cell.ColumnIndex);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 得到参数列的文字批量添加新链接
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public override ITableCell Add(string Text)
        {
            // base.Add(Text) calls the virtual Add(ITableCell), so the header styling and row
            // padding above still apply.
            ITableCell iCell = base.Add(Text);
            return iCell;
        }

        /// <summary>
        /// 清除选择
        /// </summary>
        public void ClearSelect()
        {
            this._selectIndex = -1;
            // The previous header and its row cells are restored before the reference is dropped;
            // listeners then receive a null column.
            ComeBackSelectColumn(this._selectColumn);
           
            this._selectColumn = null;
            if (this.SelectIndexChanged != null)
            {
                this.SelectIndexChanged(_table, this._selectColumn);
            }
        }

        /// <summary>
        /// 选择位置
        /// </summary>
        public int SelectIndex
        {
            get
            {
                return _selectIndex;
            }
            set
            {
                if (_table != null)
                {
                    // Row selection is cleared on every assignment made with a table, even when
                    // the same column is chosen again and the setter returns early.
                    _table.Rows.ClearSelect();
                    if (value >= 0 && value < this.Count)
                    {
                        if (_selectColumn != null)
                        {
                            if (_selectColumn.ColumnIndex == value)
                            {
                                return;
                            }
                            // The old header is restored while its ColumnIndex still identifies
                            // the row cells it tinted.
                            ComeBackSelectColumn(this._selectColumn);
                        }

                        _selectIndex = value;
                        _selectColumn = this[value];
                        // The selected header gets the title icon; CellShowType is set again
                        // because ShowImage switched it to Image.
                        _selectColumn.ShowImage = Resource.title;
                        _selectColumn.CellShowType=ICellShowType.LableAndImage;
                        _selectColumn.Refresh();
                        // When SelectAllColumn is on, the cell at the same index in every row long
                        // enough is tinted with SelectColor.
                        if (this._selectAllColumn)
                        {
                            for (int i = 0; i < _table.Rows.Count; i++)
                            {
                                if (_selectIndex < _table.Rows[i].Count)
                                {
                                    _table.Rows[i][_selectIndex].BackColor = _selectColor;
                                    _table.Rows[i][_selectIndex].Refresh();
                                }
                            }
                        }
                        if (this.SelectIndexChanged != null)
                        {
                            this.SelectIndexChanged(_table, this._selectColumn);
                        }
                    }
                    else
                    {
                        // Out-of-range values, including -1, deselect and raise the event only if
                        // a column was selected.
                        if (_selectIndex != -1)
                        {
                            _selectIndex = -1;
                            ComeBackSelectColumn(this._selectColumn);
                            _selectColumn = null;
                            if (this.SelectIndexChanged != null)
                            {
                                this.SelectIndexChanged(_table, this._selectColumn);
                            }
                        }
                    }
                }
            }
        }

        //还原当前选择状态
        private void ComeBackSelectColumn(ITableCell selectColumn)
        {
            if(selectColumn!=null)
            {
                selectColumn.ShowImage = Resource.column;
                selectColumn.CellShowType = ICellShowType.LableAndImage;
                selectColumn.Refresh();
                if (this._selectAllColumn)
                {
                    for (int i = 0; i < _table.Rows.Count; i++)
                    {
                        // The header's current ColumnIndex picks the row cells, so this must run
                        // before indices change; those cells go back to the table's CellBackColor.
                        if (selectColumn.ColumnIndex >= 0 && selectColumn.ColumnIndex < _table.Rows[i].Count)
                        {
                            _table.Rows[i][selectColumn.ColumnIndex].BackColor = _table.CellBackColor;
                            _table.Rows[i][selectColumn.ColumnIndex].Refresh();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 选择列的颜色
        /// </summary>
        public Color SelectColor
        {
            get { return _selectColor; }
            set { _selectColor = value; }
        }

        /// <summary>
        /// 选择整列
        /// </summary>
        public bool SelectAllColumn
        {
            get { return _selectAllColumn; }
            set {
                if (this._selectAllColumn != value)
                {
                    // Selection is cleared while the old mode is still in effect, so tinting made
                    // under that mode is undone before the mode changes.
                    this.ClearSelect();
                    _selectAllColumn = value;
                }
            }
        }

        /// <summary>
        /// 当前选择列
        /// </summary>
        public ITableCell SelectColumn
        {
            get { return _selectColumn; }
        }

        /// <summary>
        /// 列选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cell_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Table != null)
            {
                ITableCell cell = sender as ITableCell;
                if (cell != null)
                {
                    // A sender that is not one of these headers deselects instead.
                    if (Contains(cell))
                    {
                        SelectIndex = cell.ColumnIndex;
                    }
                    else
                    {
                        SelectIndex = -1;
                    }
                }
                else
                {
                    SelectIndex = -1;
                }
            }
        }

        /// <summary>
        /// 列选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void cell_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            cell_MouseClick(sender, e);
        }

        //重置
        private void ReSet()
        {
            if (this.Count > 0)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // Sizes are restored from CellWidth and CellHeight and every header is made
                    // visible, undoing earlier merges before spans are applied again.
                    this[i].Height = this[i].CellHeight;
                    this[i].Width = this[i].CellWidth;
                    this[i].Visible = true;
                }
            }
        }

        /// <summary>
        /// 刷新参数列集合
        /// </summary>
        public void Refresh()
        {
            if (this.Count > 0)
            {
                this.ReSet();
                for (int i = 0; i < this.Count; i++)
                {
                    ITableCell cell = this[i];
                    if (cell.Visible)
                    {
                        // A visible header with a span hides the next CellSpan - 1 headers and
                        // adds their widths to its own. Example: widths 100, 80 and 120 with
                        // CellSpan 2 on the first give it width 180, hide the second, and continue
                        // at the third.
                        if (cell.CellSpan > 1)
                        {
                            for (int j = 0; j < cell.CellSpan - 1; j++)
                            {
                                this[i + j + 1].Visible = false;
                                cell.Width += this[i + j + 1].Width;
                            }
                            // The loop skips over the hidden headers so they are not processed as
                            // merge starts.
                            i += cell.CellSpan - 1;
                        }
                    }
                }
                if(Table!=null)
                {
                    // After the headers are merged, the owning table's Refresh is called.
                    _table.Refresh();
                }
            }
        }

        /// <summary>
        /// 移除参数列
        /// </summary>
        /// <param name="index"></param>
        public override void RemoveAt(int index)
        {
            if (index >= 0)
            {
                // Negative indices are ignored here; the base removal also ignores indices past
                // the last header.
                base.RemoveAt(index);
                #region 处理行
                //同时删除所有相关列
                if (this._table != null && this._table.Rows.Count > 0)
                {
                    for (int i = 0; i < this._table.Rows.Count; i++)
                    {
                        // Each row long enough loses the cell at the same index; the loop stops at
                        // the first row that is too short.
                        if (this._table.Rows[i].Count > index)
                        {
                            this._table.Rows[i].RemoveAt(index);
                            // When the first column is removed, the new first cell of each row
                            // gets the style with a left edge.
                            if (index == 0 && this._table.Rows[i].Count > 0)//第一列变边线
                            {
                                this._table.Rows[i][0].CellStyle = ICellStyle.LeftBottomRight;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 改变位置
        /// </summary>
        /// <param name="from">源位置</param>
        /// <param name="to">目地位置</param>
        public override void Change(int from, int to)
        {
            // Each row is reordered the same way so its cells stay under the moved headers.
            base.Change(from, to);
            if (this._table != null && this._table.Rows.Count > 0)
            {
                for (int i = 0; i < this._table.Rows.Count; i++)
                {
                    this._table.Rows[i].Change(from, to);
                }
            }
        }
    }
}

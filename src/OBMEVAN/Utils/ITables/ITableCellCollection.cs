/*
 * An ordered line of cells laid out left to right: each cell's Left is X plus the widths of the
 * cells before it, all cells share Top Y, and Add, RemoveAt and Change keep ColumnIndex equal to
 * the cell's position. _cellAllWidth holds the running width used to place the next added cell.
 * When an owning table is given, cells are added to it as controls on Add and removed from it on
 * RemoveAt and Clear. The members are virtual so the header and row collections can add their own
 * styling and mirroring.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 单元格集合
    /// </summary>
    public class ITableCellCollection
    {
        /// <summary>
        /// 单元格集合
        /// </summary>
        private List<ITableCell> _cells = new List<ITableCell>();

        /// <summary>
        /// 从属表
        /// </summary>
        private ITable _table = null;

        /// <summary>
        /// 集合X坐标
        /// </summary>
        private int _x = 0;

        /// <summary>
        /// 集合Y坐标
        /// </summary>
        private int _y = 0;

        /// <summary>
        /// 单元格总宽度
        /// </summary>
        private int _cellAllWidth = 0;


        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="table">从属表</param>
        public ITableCellCollection(ITable table)
        {
            _table = table;
        }



        /// <summary>
        /// 最左初始位置
        /// </summary>
        public virtual int X
        {
            get { return _x; }
            set
            {
                _x = value;
                if (_cells.Count > 0)
                {
                    // Changing X lays every cell out again from the new origin by adding up
                    // CellWidth values; _cellAllWidth is measured from X, so it needs no update.
                    int left = _x;
                    for (int i = 0; i < _cells.Count; i++)
                    {
                        _cells[i].Left = left;
                        left += _cells[i].CellWidth;
                    }
                }
            }
        }


        /// <summary>
        /// 最上初始位置
        /// </summary>
        public virtual int Y
        {
            get { return _y; }
            set
            {
                _y = value;
                if (_cells.Count > 0)
                {
                    // Only Top changes here; the horizontal placement is left alone.
                    for (int i = 0; i < _cells.Count; i++)
                    {
                        _cells[i].Top = _y;
                    }
                }
            }
        }



        /// <summary>
        /// 批量添加单元格
        /// </summary>
        /// <param name="cell"></param>
        public virtual void Add(ITableCell cell)
        {
            // A cell already in the list is ignored, so adding it twice neither moves nor
            // re-indexes it.
            if (!_cells.Contains(cell))
            {
                //计算出此单元格起始坐标
                cell.Left = _x + this._cellAllWidth;
                cell.Top = this._y;


                // The new index is the count before insertion. Example: with X 10 and two cells
                // 100 and 150 wide, a third cell lands at Left 260 with ColumnIndex 2.
                cell.ColumnIndex = _cells.Count;
                _cells.Add(cell);

                // The running width grows by this cell's width so the next Add lands right after
                // it.
                this._cellAllWidth += cell.CellWidth;
                if (this._table != null)
                {
                    // Table is assigned only when the collection has one, after the cell is added
                    // to it as a control.
                    _table.AddControl(cell);
                    cell.Table =this._table;
                }
            }
        }

        /// <summary>
        /// 得到单元格的文字批量添加新链接
        /// </summary>
        /// <param name="Text"></param>
        /// <returns></returns>
        public virtual ITableCell Add(string Text)
        {
            ITableCell iCell = new ITableCell();
            iCell.Text = Text;
            // Add is virtual, so a subclass's Add(ITableCell) runs here; the new cell is returned
            // even if that override declines to store it.
            Add(iCell);
            return iCell;
        }


        /// <summary>
        /// 移除单元格
        /// </summary>
        /// <param name="index"></param>
        public virtual void RemoveAt(int index)
        {
            // Indices outside 0..Count-1 are ignored entirely.
            if (index >= 0 && index < _cells.Count)
            {
                int left = _cells[index].Left;
                int width = _cells[index].CellWidth;
                // Each later cell moves into the previous slot, takes over that slot's width, and
                // its ColumnIndex drops by one to match its new position. Example: widths 100, 150
                // and 80 at 0, 100 and 250. Removing index 0 leaves cells at 0 (width 100) and 100
                // (width 150), so the last slot's width (80) is what leaves the total.
                for (int j = index + 1; j < _cells.Count; j++)
                {
                    _cells[j].Left = left;
                    int oldWidth = _cells[j].CellWidth;
                    _cells[j].CellWidth = width;
                    left += width;
                    width = oldWidth;
                    _cells[j].ColumnIndex--;
                }
                ITableCell needRemove = _cells[index];
                // If the removed cell was the last one, the loop does not run and its own width
                // leaves the total.
                this._cellAllWidth -= width;
                if (this._table != null)
                {

                    // The cell is taken out of the table's controls before it is removed from the
                    // list.
                    _table.RemoveControl(needRemove);
                }
                _cells.RemoveAt(index);
            }
        }


        /// <summary>
        /// 索引器
        /// </summary>
        /// <param name="index">索引坐标</param>
        /// <returns>查到的单元格</returns>
        public ITableCell this[int index]
        {
            get
            {
                // Out-of-range indices return null instead of throwing, so callers must check the
                // result.
                if (index >= 0 && index < _cells.Count)
                {
                    return _cells[index];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// 单元格集合数量
        /// </summary>
        public int Count
        {
            get { return _cells.Count; }
        }


        /// <summary>
        /// 清空集合
        /// </summary>
        public virtual void Clear()
        {
            // Controls are detached only when a table is set. X and Y are kept, so the next Add
            // starts again at X.
            if (_table != null)
            {
                for (int i = 0; i < _cells.Count; i++)
                {
                    ITableCell needRemove = _cells[i];
                    _table.RemoveControl(needRemove);
                }
            }
            this._cellAllWidth = 0;
            _cells.Clear();
        }

        /// <summary>
        /// 判断是否包含此单元格
        /// </summary>
        /// <param name="cell">需要判断的单元格</param>
        /// <returns>true表示包含此单元格,false表示没有此单元格</returns>
        public bool Contains(ITableCell cell)
        {
            if (cell == null)
            {
                return false;
            }
            else
            {
                if (_cells.Contains(cell))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 改变位置
        /// </summary>
        /// <param name="from">源位置</param>
        /// <param name="to">目地位置</param>
        public virtual void Change(int from, int to)
        {
            // Invalid indices, or from equal to to, leave the collection unchanged. Only cells
            // between from and to move, because together they occupy the same total width before
            // and after.
            if (from>=0&&to>=0&&from<Count&&to<Count)
            {
                if (from == to)
                {
                    return;
                }
                // Example: A, B and C, 100, 150 and 80 wide at 0, 100 and 250. Change(0, 2) puts B
                // at 0 and C at 150, and A goes to 230 with index 2.
                if (from < to)
                {
                    ITableCell currCell = _cells[from];
                    _cells.RemoveAt(from);
                    int left = currCell.Left;
                    for (int i = from; i < to; i++)
                    {
                        _cells[i].Left = left;
                        _cells[i].ColumnIndex = i;
                        left += _cells[i].CellWidth;
                    }
                    currCell.Left = left;
                    currCell.ColumnIndex = to;
                    _cells.Insert(to, currCell);
                }
                else
                {
                    // Example with the same cells: Change(2, 0) puts C at A's old Left 0, then A
                    // at 80 and B at 180, with indices 0, 1 and 2.
                    ITableCell currCell = _cells[from];
                    _cells.RemoveAt(from);
                    currCell.Left = _cells[to].Left;
                    currCell.ColumnIndex = to;
                    int left = currCell.Left + currCell.CellWidth;
                    _cells.Insert(to, currCell);
                    for (int i = to + 1; i <= from; i++)
                    {
                        _cells[i].Left = left;
                        _cells[i].ColumnIndex = i;
                        left += _cells[i].CellWidth;
                    }
                }
            }
        }
    }
}

/*
 * A UserControl that lays out a grid of ITableRow cells under ITableColumns headers and fills it
 * from a DataTable, either with all rows at once or one page of PageRowCount rows at a time. Bind
 * is the entry point. In paging mode it sizes the grid to one page with SetRowCount and copies the
 * current slice in PageBind; otherwise it rebuilds one row per data row. Changing PageIndex later
 * refills the existing page rows without resizing them, so Bind must have run first. Group merges
 * equal adjacent cells in the leading columns by hiding cells and raising RowSpan, and the refresh
 * methods hand redrawing to the column and row collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using OBMEVAN.Utils;

namespace OBMEVAN.Utils.ITables
{
    public class ITable : UserControl
    {
        /// <summary>
        /// Font names picked by index; IFont uses entry 1 when no font has been assigned.
        /// </summary>
        private string[] Fonts = new string[] {"Arial" , // 0
                        "宋体" , // 1
                        "Impact" , // 2
                        "Courier New" , // 3
                        "Tahoma" , // 4
        };

        /// <summary>
        /// Colors picked by index: IPen defaults to entry 1 and IBrush to entry 3.
        /// </summary>
        private Color[] Colors = new Color[] {
                        Color.White , 
                        Color.Black ,
                        Color.FromArgb(3 , 64 , 111) ,
                        Color.FromArgb(0 , 0 , 0) , // Black 黑色 
                   };
        private Color _cellBackColor = Color.White;
        /// <summary>
        /// Rows shown per page. The PageRowCount setter keeps it above zero, which the divisions in
        /// PageAllCount rely on.
        /// </summary>
        private int _pageRowCount = 10;
        /// <summary>
        /// Number of leading columns merged by Group; PageBind regroups after every page change
        /// while this is above zero.
        /// </summary>
        private int _groupColumnCount = 0;
        private int _pageIndex = 0;
        /// <summary>
        /// Both counts are recomputed by their property getters on every read, so these fields only
        /// hold the last result.
        /// </summary>
        private int _allCount = 0;
        private int _pageAllCount = 0;
        /// <summary>
        /// Chooses between paged and full binding in Bind, and SetRowCount does nothing while it is
        /// false.
        /// </summary>
        private bool _isPage = false;
        private ITableCell _currEditCell = null;

        #region 成员

        private Color _columnBackColor = Color.Gray;
        private System.Drawing.SolidBrush _brush = null;
        /// <summary> 字体对象 </summary>
        private Font _font = null;
        /// <summary> 字体大小 </summary>
        private int _fontSize = 9;
        private Pen _iPen = null;
        private int _cellWidth = 100;
        private int _cellheight = 21;

        /// <summary> 列 </summary>
        private ITableColumns _columns = null;
        /// <summary> 行 </summary>
        private ITableRowCollection _rows = null;
        private bool _isRefresh = false;
        private DataTable _dataSource = null;
        private System.ComponentModel.IContainer components = null;
        #endregion

        /// <summary>
        /// Raised with true each time IsRefresh is set to true.
        /// </summary>
        public event IsRefreshHandle IsRefreshEvent;
        /// <summary>
        /// Raised with the new cell on every assignment to CurrEditCell, including an assignment of
        /// the same cell or of null.
        /// </summary>
        public event CurrEditCellChangedHandl CurrEditCellChangedEvent;

        public ITable()
        {
            // 初始化
            InitializeComponent();
        }

        /// <summary> 单元格背景颜色 </summary>
        public Color CellBackColor
        {
            get
            {
                return _cellBackColor;
            }
            set
            {
                _cellBackColor = value;
            }
        }

       /// <summary> 每页行数 </summary>
        public int PageRowCount
        {
            get
            {
                return _pageRowCount;
            }
            set
            {
                // Values of zero or below are ignored. A valid value also resizes the page grid at
                // once through SetRowCount, but only when paging and a DataSource are set, and it
                // does not refill the cells with data.
                if (value > 0)
                {
                    _pageRowCount = value;
                    SetRowCount();
                }
            }
        }
        /// <summary> 分组数量 </summary>
        public int GroupColumnCount
        {
            get
            {
                return _groupColumnCount;
            }
            set
            {
                _groupColumnCount = value;
                // Setting zero only records the value: cells already merged keep their RowSpan and
                // visibility until UnGroup is called.
                if (_groupColumnCount != 0)
                {
                    Group(_groupColumnCount);
                }
            }
        }
        /// <summary> 当前页索引 </summary>
        public int PageIndex
        {
            get
            {
                return _pageIndex;
            }
            set
            {
                // Only a different, non-negative index triggers a refill, and there is no upper
                // bound; an index past the last page makes PageBind blank every cell.
                // PageBind(false) does not resize, so the page rows must already exist from Bind.
                if (_pageIndex != value)
                {
                    if (value >= 0)
                    {
                        _pageIndex = value;
                        PageBind(false);
                    }
                }
            }
        }
        /// <summary> 总数量 </summary>
        public int AllCount
        {
            get
            {
                // Read from DataSource each time; it is 0 when no DataSource is set.
                if (DataSource != null)
                {
                    _allCount = DataSource.Rows.Count;
                }
                else
                {
                    _allCount = 0;
                }
                return _allCount;
            }
        }
        /// <summary> 总页数 </summary>
        public int PageAllCount
        {
            get
            {
                 // Rounds up to whole pages and reports at least one page: with PageRowCount 10,
                 // 25 rows give 2 + 1 = 3 pages, 20 rows give 2, and 0 rows give 1.
                 if ((AllCount % _pageRowCount) != 0)
                {
                    _pageAllCount = AllCount / _pageRowCount + 1;
                }
                else if(AllCount!=0)
                {
                    _pageAllCount = AllCount / _pageRowCount;
                }
                else
                {
                    _pageAllCount = 1;
                }
                return _pageAllCount;
            }
        }
        /// <summary> 是否使用分页 </summary>
        public bool IsPage
        {
            get
            {
                return _isPage;
            }
            set
            {
                _isPage = value;
            }
        }
        /// <summary> 当前编辑单元格 </summary>
        public ITableCell CurrEditCell
        {
            get
            {
                return _currEditCell;
            }
            set
            {
                _currEditCell = value;
                if (CurrEditCellChangedEvent != null)
                {
                    CurrEditCellChangedEvent(_currEditCell);
                }
            }
        }
        /// <summary> 列标题背景颜色 </summary>
        public Color ColumnBackColor
        {
            get
            {
                return _columnBackColor;
            }

            set
            {
                _columnBackColor = value;
            }
        }
        /// <summary> 笔刷 </summary>
        public SolidBrush IBrush
        {
            get
            {
                // Created lazily on first read and kept afterwards; a brush assigned through the
                // setter replaces it.
                if (_brush == null)
                {
                    _brush = new SolidBrush(Colors[3]);       //显示字颜色
                }
                return _brush;
            }
            set
            {
                _brush = value;
            }
        }
        /// <summary> 字体对象 </summary>
        public Font IFont
        {
            get
            {
                // The font is built once from the FontSize in effect at the first read, so
                // changing FontSize afterwards does not change an existing font.
                if (_font == null)
                {
                    _font = new Font(Fonts[1], _fontSize, FontStyle.Regular);
                }
                return _font;
            }
            set
            {
                _font = value;
            }
        }
        /// <summary> 字体大小 </summary>
        public int FontSize
        {
            get
            {
                return _fontSize;
            }

            set
            {
                _fontSize = value;
            }
        }
        /// <summary> 笔 </summary>
        public Pen IPen
        {
            get
            {
                // Created on first read and then reused.
                if (_iPen == null)
                {
                    _iPen = new Pen(Colors[1]);                         // 黑色笔
                }
                return _iPen;
            }
            set
            {
                _iPen = value;
            }
        }
        /// <summary> 单元格宽度 </summary>
        public int CellWidth
        {
            get
            {
                return _cellWidth;
            }
            set
            {
                _cellWidth = value;
            }
        }
        /// <summary> 单元格高度 </summary>
        public int CellHeight
        {
            get
            {
                return _cellheight;
            }
            set
            {
                _cellheight = value;
            }
        }
        /// <summary> 列 </summary>
        public ITableColumns Columns
        {
            get
            {
                // Created on first access with this control as owner, so Columns and Rows never
                // return null.
                if (_columns == null)
                {
                    _columns = new ITableColumns(this);
                }
                return _columns;
            }
        }
        /// <summary> 行 </summary>
        public ITableRowCollection Rows
        {
            get
            {
                if (_rows == null)
                {
                    _rows = new ITableRowCollection(this);
                }
                return _rows;
            }
        }

        /// <summary> 刷新 </summary>
        public bool IsRefresh
        {
            get
            {
                return _isRefresh;
            }
            set 
            {
                _isRefresh = value;
                // Assigning false only stores the flag; the event fires only for true.
                if (_isRefresh)
                {
                    if (IsRefreshEvent != null)
                    {
                        IsRefreshEvent(true);
                    }
                }
            }
        }
        /// <summary> 数据源 </summary>
        public DataTable DataSource
        {
            get
            {
                return _dataSource;
            }
            set
            {
                _dataSource = value;
            }
        }


        #region Private Method
        // 设置行数
        private void SetRowCount()
        {
            // Works only in paging mode with a DataSource set; otherwise the grid is left as it
            // is.
            if (_isPage)
            {
                if (_dataSource != null)
                {
                    // 设置列数
                    if (Columns.Count < _dataSource.Columns.Count)
                    {
                        // Column headers follow the DataSource. Missing columns are appended using
                        // the data column names, and extra trailing columns are removed from the
                        // end in the loop below.
                        for (int i = Columns.Count; i < _dataSource.Columns.Count; ++i)
                        {
                            Columns.Add(_dataSource.Columns[i].ColumnName);
                        }
                    }
                    else if (Columns.Count > _dataSource.Columns.Count)
                    {
                        while (Columns.Count > _dataSource.Columns.Count)
                        {
                            Columns.RemoveAt(_dataSource.Columns.Count);
                        }
                    }

                    // 设置行数
                    if (Rows.Count < _pageRowCount)
                    {
                        // A page holds exactly PageRowCount rows. New rows get one empty cell per
                        // column, and surplus rows are removed at index PageRowCount until the
                        // count matches.
                        for (int i = Rows.Count; i < _pageRowCount; ++i)
                        {
                            ITableRow row = new ITableRow(this);
                            Rows.Add(row);
                            for (int j = 0; j < Columns.Count; ++j)
                            {
                                row.Add("");
                            }
                        }
                    }
                    else if (Rows.Count > _pageRowCount)
                    {
                        while (Rows.Count > _pageRowCount)
                        {
                            Rows.Remove(_pageRowCount);
                        }
                    }
                    // Pads rows kept from an earlier layout with empty cells, so every row has at
                    // least Columns.Count cells for PageBind and Group to index.
                    for (int i = 0; i < Rows.Count; ++i)
                    {
                        while (Rows[i].Count < Columns.Count)
                        {
                            Rows[i].Add("");
                        }
                    }
                }
            }
        }

        // 绑定数据
        private void PageBind(bool refresh)
        {
            // Resizing is skipped on a plain page change, which relies on the grid already having
            // PageRowCount rows from an earlier Bind.
            if (refresh)
            {
                SetRowCount();
            }

            if (DataSource != null)
            {
                // Example: PageRowCount 10, 25 data rows, page 2. The start row 20 is below 25,
                // but 20 + 10 exceeds 25, so the partial-page branch fills page rows 0 to 4 from
                // data rows 20 to 24 and blanks rows 5 to 9.
                int startCount = _pageIndex * _pageRowCount;

                if (startCount<DataSource.Rows.Count)
                {
                    if (startCount+_pageRowCount<=DataSource.Rows.Count)
                    {
                        for (int i = 0; i < _pageRowCount; ++i)
                        {
                            ITableRow row = Rows[i];
                            for (int j = 0; j < _dataSource.Columns.Count; ++j)
                            {
                                row[j].Text = _dataSource.Rows[i + startCount][j].ToString();
                            }
                        }
                    }
                    else
                    {
                        //显示最后一页不足一页的部分
                        for (int i = 0; i < DataSource.Rows.Count - startCount; ++i)
                        {
                            ITableRow row = Rows[i];
                            for (int j = 0; j < _dataSource.Columns.Count; ++j)
                            {
                                row[j].Text = _dataSource.Rows[i + startCount][j].ToString();
                            }
                        }
                        //将不显示的单元格清理
                        for (int i = DataSource.Rows.Count - startCount; i < _pageRowCount; ++i)
                        {
                            // Blanked cells also get visibility and spans reset, undoing any merge
                            // left over from the previous page.
                            ITableRow row = Rows[i];
                            for (int j = 0; j < row.Count; ++j)
                            {
                                row[j].Text = "";
                                row[j].Visible = true;
                                row[j].RowSpan = 1;
                                row[j].CellSpan = 1;
                            }
                        }
                    }
                }
                else
                {
                    // A start row at or past the end of the data, as with a too-large PageIndex,
                    // blanks the whole page.
                    for (int i = 0; i < Rows.Count; ++i)
                    {
                        for (int j = 0; j < Rows[i].Count; ++j)
                        {
                            Rows[i][j].Text = "";
                            Rows[i][j].Visible = true;
                            Rows[i][j].RowSpan = 1;
                            Rows[i][j].CellSpan = 1;
                        }
                    } 
                }


                // Group recomputes merges over the new texts and redraws; without grouping the
                // cells are only redrawn.
                if (_groupColumnCount > 0)
                {
                    Group(_groupColumnCount);
                }
                else
                {
                    RefreshCell();
                }
            }
        }

        #endregion

        #region Public Method
        /// <summary> 绑定数据 </summary>
        public void Bind()
        {
            if (_isPage)
            {
                // Binding always restarts at the first page. Setting the field directly avoids the
                // extra PageBind call in the PageIndex setter.
                _pageIndex = 0;
                PageBind(true);
            }
            else
            {
                // Non-paged binding rebuilds all rows from scratch. Existing columns are kept, and
                // headers are taken from the DataSource only when there are none yet. This branch
                // neither regroups nor calls RefreshCell.
                Rows.Clear();
                if (_dataSource != null)
                {
                    if (Columns.Count == 0)
                    {
                        for (int i = 0; i < _dataSource.Columns.Count; ++i)
                        {
                            Columns.Add(_dataSource.Columns[i].ColumnName);
                        }
                    }
                    for (int i = 0; i < _dataSource.Rows.Count; ++i)
                    {
                        ITableRow row = new ITableRow(this);
                        Rows.Add(row);
                        for (int j = 0; j < _dataSource.Columns.Count; ++j)
                        {
                            // Each cell text is the value's ToString(), so a DBNull value becomes
                            // an empty string, which IsEqu never merges.
                            row.Add(_dataSource.Rows[i][j].ToString());
                        }
                    }
                }
            }
        }

        /// <summary> 刷新列 </summary>
        private void RefreshColumn()
        {
            if (Columns.Count > 0)
            {
                Columns.Refresh();
            }
        }

        /// <summary> 刷新单元格 </summary>
        private void RefreshCell()
        {
            if (Rows.Count > 0)
            {
                Rows.Refresh();
            }
        }
        /// <summary> 刷新 </summary>
        public void OnRefresh()
        {
            // Headers are redrawn before cells, and each step is skipped when its collection is
            // empty.
            RefreshColumn();
            RefreshCell();
        }

        /// <summary> 取消分组 </summary>
        public void UnGroup()
        {
            // Makes every cell visible and single-span in all columns, not only the grouped ones,
            // and then redraws. GroupColumnCount keeps its value, so the next PageBind groups
            // again.
            for (int i = 0; i < Columns.Count; ++i)
            {
                for (int j = 0; j < Rows.Count; ++j)
                {
                    Rows[j][i].Visible = true;
                    Rows[j][i].RowSpan = 1;
                    Rows[j][i].CellSpan = 1;
                }
            }
            RefreshCell();
        }

        /// <summary> 分组 </summary>
        /// <param name="ColumnCount">分组列数</param>
        public void Group(int ColumnCount)
        {
            // Stored so that later page changes regroup with the same count.
            _groupColumnCount = ColumnCount ;
            if (Rows.Count > 0)
            {
                // For each grouped column, index marks the first row of the current run. A row
                // equal to the one above is hidden, and the first row of the run gains one
                // RowSpan. Example with column 0 values A, A, B: row 0 gets RowSpan 2, row 1 is
                // hidden, and row 2 starts a new run with RowSpan 1. Every row must have at least
                // ColumnCount cells.
                for (int j = 0; j < ColumnCount ; ++j)
                {
                    int index = 0;
                    Rows[index][j].RowSpan = 1;
                    for (int i = 1; i < Rows.Count; ++i)
                    {
                        if (IsEqu(i, j))
                        {
                            Rows[i][j].Visible = false;
                            Rows[index][j].RowSpan += 1;
                        }
                        else
                        {
                            index = i;
                            Rows[i][j].Visible = true;
                            Rows[i][j].RowSpan = 1;
                        }
                    }
                }

                RefreshCell();
            }
        }

        private bool IsEqu(int rowindex, int columnsindex)
        {
            // Row 0 has no row above it, and rows out of range never match.
            if (rowindex < 1 || rowindex >= Rows.Count)
            {
                return false;
            }

            bool result = true;

            // A cell merges with the one above only if it and every cell to its left match the
            // previous row, so a column never merges across a run boundary of an earlier column.
            // Empty text never matches, which keeps blank rows separate.
            for (int i = 0; i <= columnsindex; ++i)
            {
                if (Rows[rowindex][i].Text == "" || Rows[rowindex][i].Text != Rows[rowindex - 1][i].Text)
                {
                    result = false;
                    break;
                }
            }

            return result;
        }

        #endregion

        /// <summary> 添加控件 </summary>
        public void AddControl(Control control)
        {
            // The Contains check keeps a control from being added twice; RemoveControl likewise
            // ignores controls that are not children.
            if (!this.Controls.Contains(control))
            {
                this.Controls.Add(control);
            }
        }
        /// <summary> 移除控件 </summary>
        public void RemoveControl(Control control)
        {
            if (this.Controls.Contains(control))
            {
                this.Controls.Remove(control);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit Dispose, then lets the base
            // UserControl release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Name and default size are set between SuspendLayout and ResumeLayout(false), so no
        /// layout pass runs in between.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Name = "ITable";
            this.Size = new System.Drawing.Size(164, 213);
            this.ResumeLayout(false);
        }

    }

}

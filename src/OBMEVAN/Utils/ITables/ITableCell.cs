/*
 * A single table cell drawn as a custom WinForms control: OnPaint draws the border edges named by
 * CellStyle, then text, an image or both. A TextBox or ComboBox child is hosted only while
 * CellShowType is in those modes, and edits in either child are copied into the control's Text.
 * That means a cell that goes back to Label mode paints the edited value. Setting CellWidth on a
 * header cell moves the later headers and resizes and shifts the matching cells in every row of
 * the owning table. Clicking an editable Label cell registers it as the table's current edit cell
 * and opens the text box; when the table reports another cell there, this one returns to Label.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace OBMEVAN.Utils.ITables
{
    /// <summary>
    /// 单元格CLASS
    /// </summary>
    public class ITableCell : Control
    {
        #region 成员变量

        //输入和选择文本控件
        private TextBox _txt = new TextBox();
        /// <summary>
        /// _txt and _cmb are created once per cell and reused; they are children only while
        /// CellShowType is TextBox or Combox, because that setter clears Controls first.
        /// </summary>
        private ComboBox _cmb = new ComboBox();

        //单元格类型
        private ICellType _cellType = ICellType.RowCell;

        //单元格显示方法
        private ICellShowType _cellShowType = ICellShowType.Label;

        //选择模式下选择项目
        List<string> _cmbItems = new List<string>();

        //显示图片
        private Image _image = null;


        //数据表
        private ITable _table = null;

        //列坐标
        private int _columnsIndex = 0;
        /// <summary>
        /// Zero-based row position; ITableRow writes its own row number here when the cell is added
        /// and again whenever the row is renumbered.
        /// </summary>
        private int _rowIndex = 0;

        //单元格列宽
        private int _cellWidth = 100;

        //单元格行高
        private int _cellHeight = 21;

        //列名称
        private string _columnName = "";

        //合并跨度
        private int _rowSpan = 1;

        //合并跨度
        private int _cellSpan = 1;

        //字体类型
        private string[] Fonts = new string[] { "Arial", "宋体", "Impact", "Courier New", "Tahoma" };

        //颜色集合[文字颜色0,边框颜色1,选择颜色2,单元格背景颜色3]
        private Color[] Colors = new Color[] { Color.White, 
                                                Color.Black, 
                                                Color.FromArgb(3,64,111),
                                                Color.FromArgb(0,0,0)};


        /// <summary>
        /// 文字颜色
        /// </summary>
        private SolidBrush _brush=null;

        //单元格选择
        private bool _canEdit = false;

        //表格单元格边框样式
        private ICellStyle _cellStyle = ICellStyle.None;

        /// <summary>
        /// 文字字体
        /// </summary>
        private Font _font = null;

        /// <summary>
        /// 文字大小
        /// </summary>
        private int _fontSize = 9;

        //文字位置
        private int _pan = 3;

        /// <summary>
        /// 边框色
        /// </summary>
        private Pen _iPen = null;

        /// <summary>
        /// Inset shared by border, text and image drawing; right and bottom edges are drawn at
        /// Width - _borderWidth and Height - _borderWidth so they stay inside the client area.
        /// </summary>
        private int _borderWidth = 1;

        /// <summary>
        /// 文字是否居中
        /// </summary>
        private bool _txtCenter = false;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public ITableCell()
        {
            InitializeComponent();
            // The starting size comes from the field defaults (100 by 21); the collection that
            // adds the cell later replaces it from the table's settings.
            this.Height = _cellHeight;
            this.Width = _cellWidth;
            _cmb.Visible = false;
            _txt.Visible = false;
            // Multiline lets the text box be stretched to the full cell height in OnPaint and
            // MouseClick; a single-line TextBox keeps a height set by its font.
            _txt.Multiline = true;


            _txt.TextAlign = HorizontalAlignment.Center;
            // Both children copy their edits into this.Text, which is what CreateText paints once
            // the cell is back in Label mode.
            _txt.TextChanged += new EventHandler(_txt_TextChanged);
            _cmb.SelectedIndexChanged += new EventHandler(_cmb_SelectedIndexChanged);
        }

        //选择项目值改变事件
        void _cmb_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Text = _cmb.Text;
        }

        //文字改变事件
        void _txt_TextChanged(object sender, EventArgs e)
        {
            this.Text = _txt.Text;
        }


        #region 单元格内容

        /// <summary>
        /// 单元格类型
        /// </summary>
        public ICellType CellType
        {
            get { return _cellType; }
            set
            {
                _cellType = value;

            }
        }


        /// <summary>
        /// 单元格显示方式
        /// </summary>
        public ICellShowType CellShowType
        {
            get { return _cellShowType; }
            set
            {
                // The field is stored before the switch so that OnPaint, which reads it, matches
                // whichever child is added below.
                _cellShowType = value;
                // Clearing first removes any editor hosted before, so at most one child exists and
                // the Label, Image and LableAndImage modes end up with none.
                Controls.Clear();
                switch (_cellShowType)
                {
                    case ICellShowType.Combox://选择模式
                        // The handler is detached while the items are reloaded and the text is
                        // set, so filling the box does not write back into this.Text; it is
                        // attached again after the box is added.
                        _cmb.SelectedIndexChanged -= new EventHandler(_cmb_SelectedIndexChanged);
                        _cmb.Items.Clear();
                        // Items are copied from _cmbItems on every switch into Combox mode, so
                        // changes to CmbItems show up the next time this mode is set.
                        for (int i = 0; i < _cmbItems.Count; i++)
                        {
                            _cmb.Items.Add(_cmbItems[i]);
                        }
                        _cmb.Visible = true;
                        _txt.Visible = false;
                        _cmb.Text = this.Text;
                        Controls.Add(_cmb);
                        _cmb.SelectedIndexChanged += new EventHandler(_cmb_SelectedIndexChanged);
                        break;
                    case ICellShowType.TextBox://文本模式
                        _cmb.Visible = false;
                        _txt.Visible = true;
                        // Same detach, set, reattach order as the combo box: loading the current
                        // Text into the box must not fire the handler that copies the box back
                        // into Text.
                        _txt.TextChanged -= new EventHandler(_txt_TextChanged);
                        _txt.Text = this.Text;
                        _txt.TextChanged += new EventHandler(_txt_TextChanged);
                        Controls.Add(_txt);
                        break;
                    // Label, Image and LableAndImage only paint, and Controls was already cleared
                    // above, so both editors are just hidden.
                    default:
                        _cmb.Visible = false;
                        _txt.Visible = false;
                        break;
                }
            }
        }


        /// <summary>
        /// 选择项目
        /// </summary>
        public List<string> CmbItems
        {
            // The list itself is returned, so adding to it changes what the next switch into
            // Combox mode loads.
            get { return _cmbItems; }
            set { _cmbItems = value; }
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        public Image ShowImage
        {
            get { return _image; }
            set
            {
                _image = value;
                // A non-null image sets the field straight to Image and bypasses the CellShowType
                // setter, so hosted children stay in place; ITableColumns sets CellShowType to
                // LableAndImage right afterwards to get text beside the icon. Assigning null
                // leaves the mode as it was.
                if (_image != null)
                {
                    _cellShowType = ICellShowType.Image;
                }
            }
        }


        /// <summary>
        /// 单元格所属于表格
        /// </summary>
        public ITable Table
        {
            get { return _table; }
            set { _table = value; }
        }

        /// <summary>
        /// 列坐标(从0开始)
        /// </summary>
        public int ColumnIndex
        {
            get { return _columnsIndex; }
            set { _columnsIndex = value; }
        }

        /// <summary>
        /// 行坐标(从0开始)
        /// </summary>
        public int RowIndex
        {
            get { return _rowIndex; }
            set { _rowIndex = value; }
        }

        /// <summary>
        /// 单元格列宽度
        /// </summary>
        public int CellWidth
        {
            get { return _cellWidth; }
            set
            {
                _cellWidth = value;
                // Only header cells move the rest of the table. For row cells, including the ones
                // updated further down, the value is just stored, which also keeps this setter
                // from calling itself again.
                if (this.CellType == ICellType.ColumnCell)
                {
                    if (this._table != null)
                    {
                        // Nothing else moves unless the cell belongs to a table and its index is
                        // inside the header collection.
                        if (_columnsIndex >= 0 && _columnsIndex < _table.Columns.Count)
                        {
                            //调整列
                            int left = this.Left;
                            int width = this._cellWidth;
                            // Each later header is placed at the previous header's Left plus its
                            // width. Example: headers 100 wide at 0, 100 and 200; setting column 0
                            // to 150 moves column 1 to 150 and column 2 to 250.
                            for (int i = _columnsIndex + 1; i < _table.Columns.Count; i++)
                            {
                                _table.Columns[i].Left = left + width;
                                left += width;
                                width = _table.Columns[i].CellWidth;
                            }
                            // The header collection is refreshed once, after every header has
                            // moved.
                            _table.Columns.Refresh();
                            //调整行
                            if (_table.Rows.Count > 0)
                            {
                                for (int r = 0; r < _table.Rows.Count; r++)
                                {
                                    // Rows shorter than this column are skipped. In each other row
                                    // the matching cell takes the new width and every cell to its
                                    // right is shifted the same way as the headers.
                                    if (_columnsIndex >= 0 && _columnsIndex < _table.Rows[r].Count)
                                    {
                                        // The row cell is a RowCell, so this only stores the
                                        // number; its control Width is not changed by this line.
                                        _table.Rows[r][_columnsIndex].CellWidth = _cellWidth;
                                        left = _table.Rows[r][_columnsIndex].Left;
                                        width = _cellWidth;
                                        for (int j = _columnsIndex + 1; j < _table.Rows[r].Count; j++)
                                        {
                                            _table.Rows[r][j].Left = left + width;
                                            left += width;
                                            width = _table.Rows[r][j].CellWidth;
                                        }
                                    }
                                }
                                _table.Rows.Refresh();
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 单元格行高度
        /// </summary>
        public int CellHeight
        {
            get { return _cellHeight; }
            set
            {
                _cellHeight = value;
            }
        }

        /// <summary>
        /// 列名称
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }


        /// <summary>
        /// 单元格合并几行(最小1)
        /// </summary>
        public int RowSpan
        {
            get { return _rowSpan; }
            set
            {
                _rowSpan = value;
                // Values below 1 are clamped, so 0 or a negative span behaves as no merge.
                if (_rowSpan < 1)
                {
                    _rowSpan = 1;
                }
                if (_table != null)
                {
                    // The owning table is only flagged through IsRefresh; nothing is laid out
                    // again here.
                    _table.IsRefresh = true;
                }
            }
        }

        /// <summary>
        /// 单元格合并几列(最小1)
        /// </summary>
        public int CellSpan
        {
            get { return _cellSpan; }
            set
            {
                _cellSpan = value;
                // Same clamp as RowSpan; ITableColumns.Refresh reads this value to hide the next
                // CellSpan - 1 headers and widen this one.
                if (_cellSpan < 1)
                {
                    _cellSpan = 1;
                }
                if (_table != null)
                {
                    _table.IsRefresh = true;
                }
            }
        }

        #endregion

        /// <summary>
        /// 单元格文字颜色
        /// </summary>
        public SolidBrush IBrush
        {
            get
            {
                if (_brush == null)
                {
                    // Created on first use from Colors[3], which is black, so a cell with no brush
                    // assigned paints black text.
                    _brush = new SolidBrush(Colors[3]);
                }
                return _brush;
            }
            set
            {
                _brush = value;
            }
        }


        /// <summary>
        /// 单元格是否可以编辑
        /// </summary>
        public bool CanEdit
        {
            get { return _canEdit; }
            set { _canEdit = value; }
        }


        /// <summary>
        /// 表格单元格所具有的边框样式
        /// </summary>
        public ICellStyle CellStyle
        {
            get { return _cellStyle; }
            set { _cellStyle = value; }
        }

        /// <summary>
        /// 文字字体
        /// </summary>
        public Font IFont
        {
            get
            {
                if (_font == null)
                {
                    // Built on first use from the second entry of Fonts at _fontSize; changing
                    // FontSize after that does not alter this cached font, though CreateText still
                    // uses the new size for positioning.
                    _font = new Font(Fonts[1], (float)_fontSize, FontStyle.Regular);
                }
                return _font;
            }
            set
            {
                _font = value;
            }
        }


        /// <summary>
        /// 文字大小
        /// </summary>
        public int FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }


        /// <summary>
        /// 边框色
        /// </summary>
        public Pen IPen
        {
            get
            {
                if (_iPen == null)
                {
                    // Created on first use from Colors[1], black, at the default one-pixel pen
                    // width.
                    _iPen = new Pen(Colors[1]);
                }
                return _iPen;
            }
            set
            {
                _iPen = value;
            }
        }

        /// <summary>
        /// 文字是否居中
        /// </summary>
        public bool TxtCenter
        {
            get { return _txtCenter; }
            set { _txtCenter = value; }
        }



        //创建文字
        private void CreateText(System.Drawing.Graphics g)
        {
            int w = this.Width - _borderWidth;
            int h = this.Height - _borderWidth;
            int lengTh = this.Text.Length;
            // The text width is estimated as one _fontSize per character; it is not measured.
            int txtWidth = lengTh * _fontSize;
            // Without centering the text starts at _pan from the top and twice _pan from the left,
            // that is at (6, 3).
            int textTop = this._pan;
            int textLeft = this._pan * 2;
            // Each axis is centred only when there is room: the height must exceed two font sizes
            // and the width twice the estimated text width. Example: "ABCD" at size 9 in a 100 by
            // 21 cell gives w 99, h 20, txtWidth 36, so top = 10 - 4 = 6 and left = 49 - 18 = 31.
            if (_txtCenter)
            {
                if (h > 2 * _fontSize)
                {
                    textTop = h / 2 - _fontSize / 2;
                }
                if (w > 2 * txtWidth)
                {
                    textLeft = w / 2 - txtWidth / 2;
                }
            }
            g.DrawString(this.Text, IFont, IBrush, textLeft, textTop);
        }

        //创建边框
        private void CreateBorder(System.Windows.Forms.PaintEventArgs e)
        {
            int w = this.Width - _borderWidth;
            int h = this.Height - _borderWidth;
            // Only the edges named by the style are drawn, and None draws nothing. Top and left
            // edges are offset by _borderWidth; right and bottom edges sit at w and h.
            switch (_cellStyle)
            {
                case ICellStyle.Top:
                    e.Graphics.DrawLine(IPen, 0, _borderWidth, w, _borderWidth);
                    break;
                case ICellStyle.Left:
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);
                    break;
                case ICellStyle.Right:
                    e.Graphics.DrawLine(IPen, w, 0, w, h);
                    break;
                case ICellStyle.bottom:
                    e.Graphics.DrawLine(IPen, 0, h, w, h);
                    break;
                case ICellStyle.BottomRight:
                    e.Graphics.DrawLine(IPen, 0, h, w, h);
                    e.Graphics.DrawLine(IPen, w, 0, w, h);
                    break;
                case ICellStyle.LeftBottom:
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);
                    e.Graphics.DrawLine(IPen, 0, h, w, h);
                    break;
                case ICellStyle.LeftRight:
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);
                    e.Graphics.DrawLine(IPen, w, 0, w, h);
                    break;
                case ICellStyle.TopBottom:
                    e.Graphics.DrawLine(IPen, _borderWidth, _borderWidth, w, _borderWidth);
                    e.Graphics.DrawLine(IPen, _borderWidth, h, w, h);
                    break;
                case ICellStyle.TopRight:
                    e.Graphics.DrawLine(IPen, 0, _borderWidth, w, _borderWidth);
                    e.Graphics.DrawLine(IPen, w, 0, w, h);
                    break;
                case ICellStyle.TopLeft:
                    e.Graphics.DrawLine(IPen, 0, _borderWidth, w, _borderWidth);
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);
                    break;

                case ICellStyle.LeftBottomRight:
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);//left
                    e.Graphics.DrawLine(IPen, _borderWidth, h, w, h);// bottom
                    e.Graphics.DrawLine(IPen, w, 0, w, h);//right
                    break;
                case ICellStyle.TopBottomRgiht:
                    e.Graphics.DrawLine(IPen, 0, _borderWidth, w, _borderWidth);//t
                    e.Graphics.DrawLine(IPen, 0, h, w, h);//b
                    e.Graphics.DrawLine(IPen, w, _borderWidth, w, h);//r
                    break;
                case ICellStyle.TopLeftBottom:
                    e.Graphics.DrawLine(IPen, 0, _borderWidth, w, _borderWidth);//t
                    e.Graphics.DrawLine(IPen, _borderWidth, 0, _borderWidth, h);//l
                    e.Graphics.DrawLine(IPen, 0, h, w, h);//b
                    break;
                case ICellStyle.TopLeftRight:
                    e.Graphics.DrawLine(IPen, _borderWidth, _borderWidth, w, _borderWidth);
                    // Unlike the other styles, the vertical edges here run down to h +
                    // _borderWidth, the full cell height.
                    e.Graphics.DrawLine(IPen, _borderWidth, _borderWidth, _borderWidth, h + _borderWidth);
                    e.Graphics.DrawLine(IPen, w, _borderWidth, w, h + _borderWidth);

                    break;
                case ICellStyle.TopLeftBottomRight:
                    e.Graphics.DrawLine(IPen, _borderWidth, _borderWidth, w, _borderWidth);
                    e.Graphics.DrawLine(IPen, _borderWidth, _borderWidth, _borderWidth, h);
                    e.Graphics.DrawLine(IPen, w, _borderWidth, w, h);
                    e.Graphics.DrawLine(IPen, _borderWidth, h, w, h);
                    break;
            }
        }


        //创建图片
        private void CreateImage(System.Windows.Forms.PaintEventArgs e)
        {
            if (_image != null)
            {
                // The first header is inset on both sides because it is the only header styled
                // with a left edge (TopLeftBottomRight); later headers start the image at x 0 and
                // end it before the right edge.
                if (this._cellType == ICellType.ColumnCell)
                {
                    int colCount = 0;
                    if (this._table != null)
                    {
                        colCount = this._table.Columns.Count;
                    }
                    if (_columnsIndex == 0)
                    {
                        e.Graphics.DrawImage(_image, new Rectangle(2 * _borderWidth, 2 * _borderWidth, Width - 3 * _borderWidth, Height - 3 * _borderWidth));
                    }
                    else
                    {
                        e.Graphics.DrawImage(_image, new Rectangle(0, 2 * _borderWidth, Width - _borderWidth, Height - 3 * _borderWidth));
                    }
                }
                else if (this._cellType == ICellType.TitleCell)
                {
                    // Title cells use the same inset as the first header.
                    e.Graphics.DrawImage(_image, new Rectangle(_borderWidth * 2, _borderWidth * 2, Width - 3 * _borderWidth, Height - 3 * _borderWidth));
                }
                else
                {
                    // Any other cell type keeps one border width clear on every side.
                    e.Graphics.DrawImage(_image, new Rectangle(_borderWidth, _borderWidth, Width - 2 * _borderWidth, Height - 2 * _borderWidth));
                }
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // The border is painted first, and content is drawn over it.
            CreateBorder(e);
            switch (_cellShowType)
            {
                case ICellShowType.Label:
                    CreateText(e.Graphics);
                    break;
                // Image mode with no image paints only the border.
                case ICellShowType.Image:
                    if (_image != null)
                        CreateImage(e);
                    break;
                // Text is drawn after the image so it lands on top of the icon.
                case ICellShowType.LableAndImage:
                    if (_image == null)
                    {
                        CreateText(e.Graphics);
                    }
                    else
                    {
                        CreateImage(e);
                        CreateText(e.Graphics);
                    }
                    break;
                case ICellShowType.TextBox:
                    // The TextBox and Combox cases draw nothing; they size the hosted child to the
                    // cell, so it follows any resize on the next paint.
                    _txt.Top = 0;
                    _txt.Left = 0;
                    _txt.Size = new Size(this.Width - _borderWidth, this.Height - _borderWidth);
                    break;
                case ICellShowType.Combox:
                    // Cells under 25 pixels high let the combo box fill them; taller cells get a
                    // 22-pixel box centred vertically. Example: Height 41 gives Top = 41 / 2 - 11
                    // = 9.
                    if (Height < 25)
                    {
                        _cmb.Top = 0;
                        _cmb.Left = 0;
                        _cmb.Size = new Size(this.Width - _borderWidth, this.Height - _borderWidth);
                    }
                    else
                    {
                        _cmb.Top = Height / 2 - 11;
                        _cmb.Left = 0;
                        _cmb.Size = new Size(this.Width - _borderWidth, 22);
                    }
                    break;
            }
        }

        //编辑状态时，其它单元格变为标签状态
        void _table_CurrEditCellChangedEvent(ITableCell currCell)
        {
            // Any other cell being reported as the current edit cell ends this cell's editing. It
            // unsubscribes, so only a new click makes it listen again, and it returns to Label,
            // which removes the text box while the edited value stays in Text.
            if (currCell != this)
            {
                _table.CurrEditCellChangedEvent -= new CurrEditCellChangedHandl(_table_CurrEditCellChangedEvent);
                this.CellShowType = ICellShowType.Label;
            }
        }

        private void ITableCell_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks do nothing unless CanEdit is set, and only a cell in Label mode starts
            // editing.
            if (_canEdit)
            {
                switch (_cellShowType)
                {
                    case ICellShowType.Label://标签状态(可编辑模式)
                        if (_table != null)
                        {
                            // After registering as the current edit cell, the cell listens to
                            // CurrEditCellChangedEvent so it can fall back to Label when another
                            // cell is reported. Without a table the text box still opens, but no
                            // table event will switch it back.
                            _table.CurrEditCell = this;
                            _table.CurrEditCellChangedEvent += new CurrEditCellChangedHandl(_table_CurrEditCellChangedEvent);
                        }
                        // The text box is sized before being added so it covers the cell, minus
                        // the border inset, as soon as it appears.
                        _txt.Top = 0;
                        _txt.Left = 0;
                        _txt.Size = new Size(this.Width - _borderWidth, this.Height - _borderWidth);
                        CellShowType = ICellShowType.TextBox;
                        break;

                    // Cells that are already editing or that show an image or combo box ignore the
                    // click.
                    default://其它状态(可选择模式)
                        break;
                }
            }
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ITableCell
            // 
            this.Name = "ITableCell";
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ITableCell_MouseClick);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

// Stand-in for DevExpress.XtraGrid and DevExpress.XtraPrinting (DevExpress WinForms, not served): a
// grid control on a DataGridView that shows its main view's columns, and the view's export to xls and
// xlsx (through NPOI) and to pdf (through PDFsharp).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraPrinting;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Shows DataSource through MainView's columns; a view without columns gets one per data field.
    /// </summary>
    public class GridControl : DataGridView
    {
        object dataSource;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            DataError += (s, e) => e.Cancel = true;
            CellValidating += ValidateSpinEdit;
        }

        public BaseView MainView { get; set; }
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();

        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; RefreshGrid(); }
        }

        internal void RefreshGrid()
        {
            GridView view = MainView as GridView;
            base.DataSource = null;
            Columns.Clear();
            if (view == null)
                return;
            if (view.Columns.Count == 0 && dataSource != null)
                view.PopulateColumns();
            foreach (GridColumn column in view.VisibleColumns)
                Columns.Add(new DataGridViewTextBoxColumn
                {
                    DataPropertyName = column.FieldName,
                    HeaderText = column.Caption,
                    Width = column.Width,
                    ReadOnly = !view.OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit,
                    SortMode = view.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable,
                    Tag = column
                });
            RowHeadersVisible = view.OptionsView.ShowIndicator;
            AutoSizeColumnsMode = view.OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            base.DataSource = dataSource;
        }

        void ValidateSpinEdit(object sender, DataGridViewCellValidatingEventArgs e)
        {
            RepositoryItemSpinEdit spin = (Columns[e.ColumnIndex].Tag as GridColumn)?.ColumnEdit as RepositoryItemSpinEdit;
            decimal value;
            if (spin == null)
                return;
            if (!decimal.TryParse(Convert.ToString(e.FormattedValue), out value) || (!spin.IsFloatValue && value != decimal.Truncate(value))
                || (spin.MaxValue != spin.MinValue && (value < spin.MinValue || value > spin.MaxValue)))
                e.Cancel = true;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public GridControl GridControl { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// The list the grid shows (a DataTable's DefaultView for a DataTable).
        /// </summary>
        public object DataSource
        {
            get { return GridControl == null || GridControl.DataSource == null ? null : ListBindingHelper.GetList(GridControl.DataSource); }
        }

        public void RefreshData()
        {
            if (GridControl != null && GridControl.MainView == this)
                GridControl.RefreshGrid();
        }

        /// <summary>
        /// Empty in this stub. In DevExpress, BeginInit and EndInit bracket initialization so that
        /// changes apply together.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
    }

    /// <summary>
    /// A column of a view; a new caption or width shows at once.
    /// </summary>
    public class GridColumn
    {
        string caption;
        int width = 75;

        internal BaseView View;

        public string Caption
        {
            get { return caption ?? FieldName; }
            set { caption = value; View?.RefreshData(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; View?.RefreshData(); }
        }

        public string FieldName { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Visible and VisibleIndex are independent here, so a column needs both set to show. In
        /// DevExpress they are linked: a VisibleIndex of 0 or more makes the column visible, and
        /// hiding it sets VisibleIndex to -1.
        /// </summary>
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
    }

    public class GridColumnCollection : List<GridColumn>
    {
        readonly BaseView view;

        internal GridColumnCollection(BaseView view)
        {
            this.view = view;
        }

        public new void Add(GridColumn column)
        {
            base.Add(column);
            column.View = view;
        }

        public new void AddRange(IEnumerable<GridColumn> columns)
        {
            foreach (GridColumn column in columns)
                Add(column);
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public bool AllowSort { get; set; } = true;
    }

    public class GridOptionsView
    {
        public bool ColumnAutoWidth { get; set; } = true;
        /// <summary>
        /// ShowGroupPanel, like AllowFilter and AllowGroup, is read nowhere in this stub.
        /// DevExpress shows a group panel above the column headers when it is true.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    /// <summary>
    /// Exports write the visible columns (header: Caption) and every row of the data source.
    /// </summary>
    public class GridView : BaseView
    {
        public GridView()
        {
            Columns = new GridColumnCollection(this);
        }

        public GridColumnCollection Columns { get; private set; }
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        /// <summary>
        /// Stored but never applied in this stub, unlike DevExpress, which draws the view's border
        /// in this style.
        /// </summary>
        public BorderStyles BorderStyle { get; set; }

        internal IEnumerable<GridColumn> VisibleColumns
        {
            get { return Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex); }
        }

        internal void PopulateColumns()
        {
            DataTable table = (DataSource as DataView)?.Table;
            foreach (PropertyDescriptor property in ListBindingHelper.GetListItemProperties(GridControl.DataSource))
                Columns.Add(new GridColumn
                {
                    FieldName = property.Name,
                    Caption = table != null && table.Columns.Contains(property.Name) ? table.Columns[property.Name].Caption : property.DisplayName,
                    Name = "col" + property.Name,
                    Visible = true,
                    VisibleIndex = Columns.Count
                });
        }

        /// <summary>
        /// The header captions followed by one row of cell values per record.
        /// </summary>
        List<object[]> Rows()
        {
            List<GridColumn> columns = VisibleColumns.ToList();
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(GridControl.DataSource);
            List<object[]> rows = new List<object[]> { columns.Select(c => (object)c.Caption).ToArray() };
            IList list = DataSource as IList;
            if (list != null)
                foreach (object item in list)
                    rows.Add(columns.Select(c => properties.Find(c.FieldName, true)?.GetValue(item)).ToArray());
            return rows;
        }

        public void ExportToXls(string filePath, XlsExportOptions options)
        {
            WriteWorkbook(new HSSFWorkbook(), filePath, options.ShowGridLines);
        }

        public void ExportToXlsx(string filePath, XlsxExportOptions options)
        {
            WriteWorkbook(new XSSFWorkbook(), filePath, options.ShowGridLines);
        }

        void WriteWorkbook(IWorkbook workbook, string filePath, bool showGridLines)
        {
            ISheet sheet = workbook.CreateSheet("Sheet1");
            sheet.DisplayGridlines = showGridLines;
            List<object[]> rows = Rows();
            for (int r = 0; r < rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                {
                    object value = rows[r][c];
                    if (value == null || value is DBNull)
                        continue;
                    if (value is IConvertible && !(value is string) && !(value is bool) && !(value is char) && !(value is DateTime))
                        row.CreateCell(c).SetCellValue(Convert.ToDouble(value));
                    else
                        row.CreateCell(c).SetCellValue(Convert.ToString(value));
                }
            }
            using (FileStream stream = File.Create(filePath))
                workbook.Write(stream);
        }

        /// <summary>
        /// A table on landscape A4 pages, columns of equal width, the header repeated on each page.
        /// </summary>
        public void ExportToPdf(string filePath, PdfExportOptions options)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            XPdfFontOptions encoding = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            XFont font = new XFont("Arial", 8, XFontStyleEx.Regular, encoding);
            XFont bold = new XFont("Arial", 8, XFontStyleEx.Bold, encoding);
            List<object[]> rows = Rows();
            PdfDocument document = new PdfDocument();
            XGraphics graphics = null;
            double y = 0, width = 0;
            const double margin = 36, lineHeight = 14;
            for (int r = 1; r < rows.Count || graphics == null; r++)
            {
                if (graphics == null || y + lineHeight > graphics.PageSize.Height - margin)
                {
                    graphics?.Dispose();
                    PdfPage page = document.AddPage();
                    page.Orientation = PdfSharp.PageOrientation.Landscape;
                    graphics = XGraphics.FromPdfPage(page);
                    width = (graphics.PageSize.Width - 2 * margin) / Math.Max(1, rows[0].Length);
                    y = margin;
                    DrawRow(graphics, rows[0], bold, width, margin, y);
                    y += lineHeight;
                }
                if (r < rows.Count)
                {
                    DrawRow(graphics, rows[r], font, width, margin, y);
                    y += lineHeight;
                }
            }
            graphics.Dispose();
            document.Save(filePath);
        }

        static void DrawRow(XGraphics graphics, object[] cells, XFont font, double width, double x, double y)
        {
            for (int c = 0; c < cells.Length; c++)
                graphics.DrawString(Convert.ToString(cells[c]), font, XBrushes.Black,
                    new XRect(x + c * width, y, width - 4, 14), XStringFormats.TopLeft);
        }
    }
}

namespace DevExpress.XtraPrinting
{
    public class XlsExportOptions
    {
        public bool ShowGridLines { get; set; }
    }

    public class XlsxExportOptions
    {
        public bool ShowGridLines { get; set; }
    }

    public class PdfExportOptions
    {
    }
}

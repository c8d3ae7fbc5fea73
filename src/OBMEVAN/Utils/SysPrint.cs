using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// Print engine on System.Drawing.Printing. Each page is filled by GetCurrPageDataEvent, which
    /// puts lines, texts and images into the PageDateSet and says through IsNext whether another
    /// page follows; the engine then draws the background, TitleData and the page's items, unless
    /// the handler set IsOwnerPrint (it has drawn the page itself, or there is nothing to draw).
    /// </summary>
    public class SysPrint
    {
        private PrintDocument _document = new PrintDocument();
        private PrintInfos _titleData = new PrintInfos();
        private PageDateSet _pageSet;

        public event GetCurrPageDatahandle GetCurrPageDataEvent;

        public SysPrint()
        {
            _pageSet = new PageDateSet(this);
            _document.BeginPrint += delegate { _pageSet.CurrPageIndex = 0; };
            _document.PrintPage += new PrintPageEventHandler(Document_PrintPage);
        }

        /// <summary> 明细文字字体 </summary>
        public static Font SFont { get; } = new Font(FontFamily.GenericSansSerif, 9f);

        /// <summary> 标题字体 </summary>
        public static Font TitleFont { get; } = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold);

        /// <summary> 打印前是否显示打印设置 </summary>
        public bool IsShowPrintSet { get; set; }

        /// <summary> 每页的背景图 </summary>
        public Bitmap BackImage { get; set; }

        /// <summary> 每页都打印的标题内容 </summary>
        public PrintInfos TitleData
        {
            get { return _titleData; }
        }

        /// <summary> 打印机设置 </summary>
        public PrinterSettings PrintSetting
        {
            get { return _document.PrinterSettings; }
        }

        /// <summary> 打印设置: the printer and its settings; false when cancelled </summary>
        public bool PrintSet()
        {
            using (PrintDialog dialog = new PrintDialog())
            {
                dialog.Document = _document;
                return dialog.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary> 打印预览 </summary>
        public void PrintView()
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = _document;
                // Mono's preview leaves its own PrintController on the document; a later Print() needs the old one back.
                PrintController controller = _document.PrintController;
                dialog.ShowDialog();
                _document.PrintController = controller;
            }
        }

        /// <summary> 打印 </summary>
        public void Print()
        {
            if (IsShowPrintSet && !PrintSet())
                return;
            _document.Print();
        }

        private void Document_PrintPage(object sender, PrintPageEventArgs e)
        {
            _pageSet.CurrPageArg = e;
            _pageSet.CurrPageData.Clear();
            _pageSet.IsNext = false;
            _pageSet.IsOwnerPrint = false;
            if (GetCurrPageDataEvent != null)
                GetCurrPageDataEvent(_pageSet);
            if (!_pageSet.IsOwnerPrint)
            {
                Bitmap back = _pageSet.PageBackImage ?? BackImage;
                if (_pageSet.IsPrintBackImage && back != null)
                    e.Graphics.DrawImage(back, e.MarginBounds);
                // On a printer under Mono, libgdiplus turns lines from 1/100 inch into points but not
                // text: text is drawn at 72/100 to land on its lines. The preview needs nothing.
                float textScale = !_document.PrintController.IsPreview && Type.GetType("Mono.Runtime") != null ? 0.72f : 1f;
                Draw(e.Graphics, _titleData, TitleFont, textScale);
                Draw(e.Graphics, _pageSet.CurrPageData, SFont, textScale);
            }
            _pageSet.CurrPageIndex++;
            e.HasMorePages = _pageSet.IsNext;
        }

        private static void Draw(Graphics g, PrintInfos infos, Font font, float textScale)
        {
            for (int i = 0; i < infos.Count; i++)
            {
                PrintInfo info = infos.GetAt(i);
                if (info.IsLine)
                    g.DrawLine(Pens.Black, info.X, info.Y, info.X1, info.Y1);
                else if (info.IsImage)
                {
                    if (info.Image != null)
                        g.DrawImage(info.Image, info.X, info.Y);
                }
                else if (info.Data != null)
                {
                    GraphicsState state = g.Save();
                    g.ScaleTransform(textScale, textScale);
                    g.DrawString(info.Data, font, Brushes.Black, info.X, info.Y);
                    g.Restore(state);
                }
            }
        }
    }
}

/*
 * Prints or previews a ListView as a ruled table through SysPrint. Print stores the list, a title
 * stamped with the current time, and a row cursor in static fields, then starts the job. The
 * handler subscribed to GetCurrPageDataEvent fills each PageDateSet it receives with titles, rules
 * and cell text, moves the shared cursor forward, and sets IsNext while items remain. The static
 * state and the single SysPrint instance are shared by every caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.IO;

namespace OBMEVAN.Utils
{
    /// <summary>
    /// ListView打印
    /// </summary>
    public static class PrintLV
    {


        /// <summary>
        /// The list, the stamped title and the index of the next item are set by Print, then read
        /// and advanced by the page handler page after page.
        /// </summary>
        private static ListView _lv = null;
        private static string _title = "";
        private static string _companyName = "";
        private static int _currRowIndex = 0;

        /// <summary>
        /// Built by whichever of LVPrint or Print runs first. Both test for null first, so the
        /// handler is attached only once.
        /// </summary>
        private static SysPrint _lvprint;
        public static SysPrint LVPrint
        {
            get
            {
                if (_lvprint == null)
                {
                    _lvprint = new SysPrint();
                    _lvprint.GetCurrPageDataEvent += new GetCurrPageDatahandle(LV_print_GetCurrPageDataEvent);
                }

                return _lvprint;
            }
        }



        public static string CompanyName
        {
            get
            {
                // Null is turned into an empty string because the page handler uses CompanyName's
                // Length to center it.
                if (_companyName == null || _companyName == "")
                    _companyName = "";
                return PrintLV._companyName;
            }
            set { PrintLV._companyName = value; }
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="lv">要打印的数据</param>
        /// <param name="title">标题</param>
        /// <param name="_isShowView">是否现在预览</param>
        public static void Print(ListView lv, string title, bool _isShowSet, bool _isShowView, ref string printerName)
        {

            _lv = lv;
            _title = title;
            _title = _title + "      打印日期：" + DateTime.Now.ToString();
            _currRowIndex = 0;
            if (_lvprint == null)
            {
                _lvprint = new SysPrint();
                _lvprint.GetCurrPageDataEvent += new GetCurrPageDatahandle(LV_print_GetCurrPageDataEvent);
            }
            _lvprint.IsShowPrintSet = _isShowSet;
            // Emptying the title entries lets the page handler rebuild them for this job with the
            // new title.
            _lvprint.TitleData.Clear();
            try
            {
                // A non-empty printerName picks that printer. After the settings dialog or the
                // print, the selected printer name is copied back through the ref parameter for
                // the caller's next call.
                if (printerName != "")
                {
                    _lvprint.PrintSetting.PrinterName = printerName;
                }


                if (_isShowView)
                {
                    if (_isShowSet)
                    {
                        _lvprint.PrintSet();

                    }
                    printerName = _lvprint.PrintSetting.PrinterName;
                    _lvprint.PrintView();
                }
                else
                {
                    _lvprint.Print();
                    printerName = _lvprint.PrintSetting.PrinterName;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// 画table明细行线
        /// </summary>
        /// <param name="pageSet">页面设置类</param>
        /// <param name="border">留给标题的距离</param>
        /// <param name="lineheight">每行高度</param>
        /// <param name="pagerow">每页显示的最大行数</param>
        /// <param name="nw">宽度增长值</param>
        private static void CreateRowLine(PageDateSet pageSet, float border, float lineheight, int pagerow, float nw)
        {
            PrintInfo printInfo;
            float l = pageSet.CurrPageArg.MarginBounds.Left;
            float t = pageSet.CurrPageArg.MarginBounds.Top;


            // Adds pagerow + 1 horizontal rules, lineheight apart, from border below the top
            // margin. Border 30, lineheight 25 and pagerow 33 give rules from Top + 30 down to Top
            // + 855.
            for (int i = 0; i <= pagerow; i++)
            {
                printInfo = new PrintInfo();
                printInfo.IsLine = true;
                printInfo.Y = i * lineheight + border + pageSet.CurrPageArg.MarginBounds.Top;
                printInfo.Y1 = printInfo.Y;
                printInfo.X = pageSet.CurrPageArg.MarginBounds.Left;
                printInfo.X1 = pageSet.CurrPageArg.MarginBounds.Left + pageSet.CurrPageArg.MarginBounds.Width;
                pageSet.CurrPageData.Add(printInfo);
            }
            int c = 0;
            int textHeight = 3;
            int textLeft = 2;
            // Each column gets a vertical rule and its header Text in band 0. c adds up on-screen
            // column widths and nw scales them. Widths 80 and 120 with nw 0.5 place rules at Left,
            // Left + 40 and, after the loop, Left + 100.
            for (int i = 0; i < _lv.Columns.Count; i++)
            {

                printInfo = new PrintInfo();
                printInfo.IsLine = true;
                printInfo.Y = border + t;
                printInfo.Y1 = printInfo.Y + pagerow * lineheight;
                printInfo.X = l + c * nw;
                printInfo.X1 = printInfo.X;

                pageSet.CurrPageData.Add(printInfo);
                printInfo = new PrintInfo();
                printInfo.IsLine = false;
                printInfo.IsImage = false;
                printInfo.Data = _lv.Columns[i].Text;
                printInfo.Y = border + t + textHeight;
                printInfo.X = l + c * nw + textLeft;
                c += _lv.Columns[i].Width;
                pageSet.CurrPageData.Add(printInfo);

            }
            printInfo = new PrintInfo();
            printInfo.IsLine = true;
            printInfo.Y = border + t;
            printInfo.Y1 = printInfo.Y + pagerow * lineheight;
            printInfo.X = l + c * nw;
            printInfo.X1 = printInfo.X;

            pageSet.CurrPageData.Add(printInfo);
            // This rule sits at the right margin edge. It is separate from the previous rule
            // whenever the scaled columns are narrower than the margin.
            printInfo = new PrintInfo();

            printInfo.IsLine = true;
            printInfo.Y = border + t;
            printInfo.Y1 = printInfo.Y + pagerow * lineheight;
            printInfo.X = l + pageSet.CurrPageArg.MarginBounds.Width;
            printInfo.X1 = printInfo.X;
            pageSet.CurrPageData.Add(printInfo);
        }


        private static void LV_print_GetCurrPageDataEvent(PageDateSet pageSet)
        {
            // A page narrower than 500 receives no content and ends the job.
            if (pageSet.CurrPageArg.PageBounds.Width < 500)
            {
                pageSet.IsNext = false;
                return;
            }
            if (_lv != null && _currRowIndex >= 0 && _currRowIndex < _lv.Items.Count)
            {
                pageSet.IsNext = true;
                float l = pageSet.CurrPageArg.MarginBounds.Left;
                float t = pageSet.CurrPageArg.MarginBounds.Top;

                float lineheight = SysPrint.SFont.GetHeight(pageSet.CurrPageArg.Graphics);
                if (lineheight <= 25f)
                    lineheight = 25f;
                float border = 30f;
                // The top and bottom 30-unit bands are left out. A margin height of 900 with row
                // height 25 gives 33.6, truncated to 33 bands. Band 0 is the header, so 32 items
                // fit per page.
                float lines = (pageSet.CurrPageArg.MarginBounds.Height - border * 2) / lineheight;
                int pagerow = (int)lines;//每页行数
                // Ratio of printable width to the ListView's on-screen width, so columns keep
                // their relative widths.
                float nw = 1.0F * pageSet.CurrPageArg.MarginBounds.Width / _lv.Width;
                // The printer's BackImage is loaded from backImage.jpg in the startup folder. Load
                // errors are ignored and leave it null, so later pages try again.
                if (pageSet.Printer.BackImage == null)
                {
                    string img = Application.StartupPath + "\\backImage.jpg";
                    if (File.Exists(img))
                    {
                        try
                        {
                            pageSet.Printer.BackImage = new Bitmap(img);
                        }
                        catch
                        {
                        }
                    }
                }
                PrintInfo printInfo = null;
                if (pageSet.Printer.TitleData.Count == 0)//标题内容
                {
                    // Title entries are added only while TitleData is empty, which is on the first
                    // page after Print cleared it. The company name goes at half the top margin,
                    // the stamped title at the top margin, and a fixed footer string 5 below the
                    // margin's bottom.
                    printInfo = new PrintInfo();
                    printInfo.IsImage = false;
                    printInfo.IsLine = false;
                    printInfo.Data = CompanyName;
                    // Width is guessed as font size times character count. A 10-character name in
                    // a 12-point title font counts as 120 wide, so it starts 60 left of center,
                    // clamped to the left margin.
                    printInfo.X = l + pageSet.CurrPageArg.MarginBounds.Width / 2 - SysPrint.TitleFont.Size * printInfo.Data.Length / 2;
                    if (printInfo.X < l)
                        printInfo.X = l;
                    printInfo.Y = t / 2f;
                    pageSet.Printer.TitleData.Add(printInfo);

                    printInfo = new PrintInfo();
                    printInfo.IsImage = false;
                    printInfo.IsLine = false;
                    printInfo.Data = _title;
                    printInfo.X = l + pageSet.CurrPageArg.MarginBounds.Width / 2 - SysPrint.TitleFont.Size * _title.Length / 2;
                    if (printInfo.X < l)
                        printInfo.X = l;
                    printInfo.Y = t;
                    pageSet.Printer.TitleData.Add(printInfo);

                    printInfo = new PrintInfo();
                    printInfo.IsImage = false;
                    printInfo.IsLine = false;
                    printInfo.Data = "研发公司： elvorio 。 ";
                    printInfo.X = l + 5;
                    printInfo.Y = t + pageSet.CurrPageArg.MarginBounds.Height + 5;
                    pageSet.Printer.TitleData.Add(printInfo);

                }
                CreateRowLine(pageSet, border, lineheight, pagerow, nw);//创建行线
                int c = 0;
                int textHeight = 3;
                int textLeft = 2;
                // Bands 1 to pagerow - 1 each take one item, in list order, from the shared
                // cursor.
                for (int i = 1; i < pagerow; i++)
                {
                    c = 0;
                    if (_currRowIndex < _lv.Items.Count)
                    {
                        for (int j = 0; j < _lv.Columns.Count; j++)
                        {
                            // An item with fewer SubItems than columns leaves the remaining
                            // columns blank. Blank cells still add their column width to c, so
                            // later text stays aligned under its header. SubItems[0] is the item's
                            // own text.
                            if (j < _lv.Items[_currRowIndex].SubItems.Count && _lv.Items[_currRowIndex].SubItems[j] != null && _lv.Items[_currRowIndex].SubItems[j].Text != "")
                            {
                                printInfo = new PrintInfo();
                                printInfo.IsLine = false;
                                printInfo.IsImage = false;
                                printInfo.Data = _lv.Items[_currRowIndex].SubItems[j].Text;
                                printInfo.Y = border + t + i * lineheight + textHeight;
                                printInfo.X = l + c * nw + textLeft;
                                pageSet.CurrPageData.Add(printInfo);
                                c += _lv.Columns[j].Width;
                            }
                            else
                                c += _lv.Columns[j].Width;
                        }
                    }
                    else
                    {
                        pageSet.IsNext = false;
                        break;
                    }
                    _currRowIndex++;
                }

            }
            else
            {
                // Runs when no item remains at the start of a page, such as an empty list or items
                // that ended on the previous page's final band.
                pageSet.IsNext = false;
                pageSet.IsOwnerPrint = true;
            }
        }
    }
}

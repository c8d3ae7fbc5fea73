/*
 * Exercises PrintGV and PrintLV through their SysPrint engines. Preview hooks GetCurrPageDataEvent
 * to record each page's texts, while a Modal timer closes the preview dialog after the page
 * reported as last. AssertAllRowsOnce checks that the output spans several pages, that each page
 * starts with the header, and that every row appears once and in order. The last test prints to
 * the default printer, polls ~/PDF for the new file, and reads its first page with pdftotext.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using OBMEVAN.Utils;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    /// <summary>
    /// Mono prints and previews only through an installed printer: CI sets up CUPS with the
    /// cups-pdf queue as the default printer, which writes each job as a PDF to ~/PDF.
    /// </summary>
    [Collection("Utils")]
    public class PrintTests
    {
        static DataGridView Grid(int rows)
        {
            DataGridView gv = new DataGridView { AllowUserToAddRows = false };
            gv.Columns.Add("No", "No");
            gv.Columns.Add("Name", "Name");
            // Rows are named "r0", "r1" and so on, so their texts can be picked out by the "r"
            // prefix.
            for (int i = 0; i < rows; i++)
                gv.Rows.Add("r" + i, "name " + i);
            return gv;
        }

        /// <summary>
        /// Runs print (a preview) and records each page's texts as the engine fills it.
        /// </summary>
        static List<string[]> Preview(SysPrint engine, Action print)
        {
            List<string[]> pages = new List<string[]>();
            // Shared between the page handler and the timer step, which both run on the test's
            // thread.
            bool last = false;
            GetCurrPageDatahandle record = p =>
            {
                // Line items are dropped, so only the drawn texts of the page are kept.
                pages.Add(Enumerable.Range(0, p.CurrPageData.Count).Select(p.CurrPageData.GetAt)
                    .Where(i => !i.IsLine).Select(i => i.Data).ToArray());
                // IsNext false marks the page just filled as the final one.
                last = !p.IsNext;
            };
            engine.GetCurrPageDataEvent += record;
            using (Modal.Drive<PrintPreviewDialog>(f =>
            {
                // Closing only after the last page is filled lets every page be recorded first.
                if (last)
                    f.Close();
                return last;
            }))
                print();
            // The engine is reached through a static member and outlives this call, so the handler
            // is removed.
            engine.GetCurrPageDataEvent -= record;
            return pages;
        }

        static void AssertAllRowsOnce(List<string[]> pages, int rows)
        {
            // Sixty or fifty rows must spill onto more than one page.
            Assert.True(pages.Count > 1);
            Assert.All(pages, p => Assert.Equal(new[] { "No", "Name" }, p.Take(2)));
            // Name cells start with "n" and headers with "N", so the "r" filter keeps only the
            // first-column texts, which must equal r0 to r(rows-1) in order.
            Assert.Equal(Enumerable.Range(0, rows).Select(i => "r" + i), pages.SelectMany(p => p).Where(t => t.StartsWith("r")));
        }

        [Fact]
        public void PrintGVPreviewPagesTheGrid()
        {
            string printer = "";
            // The printer argument is passed by ref and comes back holding the name of the default
            // printer.
            List<string[]> pages = Preview(PrintGV.LVPrint, () => PrintGV.Print(Grid(60), "Staff", false, true, ref printer));
            AssertAllRowsOnce(pages, 60);
            Assert.Equal(new PrinterSettings().PrinterName, printer);
            // Item 1 of TitleData carries the title passed in.
            Assert.StartsWith("Staff", PrintGV.LVPrint.TitleData.GetAt(1).Data);
        }

        [Fact]
        public void PrintLVPreviewPagesTheList()
        {
            ListView lv = new ListView { View = View.Details };
            lv.Columns.Add("No", 80);
            lv.Columns.Add("Name", 120);
            for (int i = 0; i < 50; i++)
                lv.Items.Add(new ListViewItem(new[] { "r" + i, i % 2 == 0 ? "" : "name " + i }));
            string printer = "";
            List<string[]> pages = Preview(PrintLV.LVPrint, () => PrintLV.Print(lv, "Doors", false, true, ref printer));
            AssertAllRowsOnce(pages, 50);
            // Empty subitems draw nothing.
            Assert.Equal(25, pages.SelectMany(p => p).Count(t => t.StartsWith("name ")));
        }

        [Fact]
        public void PrintGVPrintsToThePrinter()
        {
            // The cups-pdf queue writes its PDFs into this folder.
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            Func<string[]> files = () => Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf") : new string[0];
            // Files present before the run are ignored when looking for the new PDF.
            string[] before = files();
            string printer = "";
            // A preview first: the print after it must still reach the printer.
            Preview(PrintGV.LVPrint, () => PrintGV.Print(Grid(4), "Staff", false, true, ref printer));
            string lastOfPage1 = null;
            // Keeps only the value seen at the first page event: the item before last on page 1,
            // taken as that page's last row.
            GetCurrPageDatahandle record = p => lastOfPage1 = lastOfPage1 ?? p.CurrPageData.GetAt(p.CurrPageData.Count - 2).Data;
            PrintGV.LVPrint.GetCurrPageDataEvent += record;
            // With preview false, the job goes straight to the printer.
            PrintGV.Print(Grid(50), "Staff", false, false, ref printer);
            PrintGV.LVPrint.GetCurrPageDataEvent -= record;
            Assert.Equal(new PrinterSettings().PrinterName, printer);

            // Page 1 of the PDF (pdftotext keeps only what lies on the page) ends with its last row and the footer.
            string footer = PrintGV.LVPrint.TitleData.GetAt(2).Data.Trim().Split(' ').Last(), text = "";
            // Polls every 500 ms up to 60 times, about 30 seconds, until a new PDF's first page
            // contains the footer.
            for (int i = 0; i < 60 && !text.Contains(footer); i++)
            {
                Thread.Sleep(500);
                foreach (string pdf in files().Except(before))
                {
                    // "-f 1 -l 1" limits extraction to page 1, and "-" sends the text to standard
                    // output.
                    Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-f 1 -l 1 \"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
                    text = pdftotext.StandardOutput.ReadToEnd();
                    pdftotext.WaitForExit();
                }
            }
            Assert.Contains(footer, text);
            // The row must match a whole trimmed line of the extracted text.
            Assert.Contains(lastOfPage1, text.Split('\n').Select(l => l.Trim()));
        }
    }
}

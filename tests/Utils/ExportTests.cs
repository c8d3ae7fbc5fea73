/*
 * Writes a small DataGridView and DataTable through OutToCSV and OutToTxt and compares the exact
 * file text. In CSV a comma inside a cell turns into "-". Text output keeps the comma and adds a
 * blank line after the header. A null grid cell is written as a single space. An empty grid yields
 * a CSV holding only the UTF-8 byte order mark, and a null grid yields no text file.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using OBMEVAN.Utils;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    [Collection("Utils")]
    public class ExportTests
    {
        [Fact]
        public void ExportsGridToCsvAndTextAndTableToText()
        {
            // Without the new-row placeholder, only the two added rows are exported.
            DataGridView gv = new DataGridView { AllowUserToAddRows = false };
            gv.Columns.Add("No", "No");
            gv.Columns.Add("Name", "Name");
            gv.Rows.Add("1", "Lee, Ann");
            gv.Rows.Add("2", null);
            string csv = Path.GetTempFileName(), txt = Path.GetTempFileName(), table = Path.GetTempFileName();

            Assert.True(OutToCSV.GridViewOutToCSV(gv, csv));
            // "Lee, Ann" becomes "Lee- Ann" so the cell stays one CSV field; the null cell becomes
            // " ".
            Assert.Equal("No,Name\r\n1,Lee- Ann\r\n2, \r\n", File.ReadAllText(csv));
            Assert.True(OutToTxt.GridViewOutToTxt(gv, txt));
            // Text output keeps "Lee, Ann" as it is.
            Assert.Equal("No,Name\r\n\r\n1,Lee, Ann\r\n2, \r\n", File.ReadAllText(txt));

            DataTable dt = new DataTable();
            dt.Columns.Add("No");
            dt.Columns.Add("Name");
            dt.Rows.Add(null, "Ann");
            dt.Rows.Add("2", null);
            Assert.True(OutToTxt.DataTableOutToTxt(dt, table));
            // The null first cell of the table comes out empty, while the null second cell comes
            // out as " ".
            Assert.Equal("No,Name\r\n\r\n,Ann\r\n2, \r\n", File.ReadAllText(table));
        }

        [Fact]
        public void EmptyGridLeavesCsvWithOnlyTheBomAndNoText()
        {
            // The text path is never created beforehand, so File.Exists below shows whether the
            // export wrote it.
            string csv = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), txt = csv + ".txt";
            Assert.True(OutToCSV.GridViewOutToCSV(new DataGridView { AllowUserToAddRows = false }, csv));
            // EF BB BF is the UTF-8 byte order mark.
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, File.ReadAllBytes(csv));
            Assert.True(OutToTxt.GridViewOutToTxt(null, txt));
            // A null grid still returns true but writes no file.
            Assert.False(File.Exists(txt));
        }
    }
}

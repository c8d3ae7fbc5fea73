/*
 * Checks the table model's paging and grouping over a DataTable, and how a cell collection places
 * cells after a removal. Changing PageIndex reloads the visible rows, and grouping set on one page
 * stays in effect on later ones.
 */
using System.Data;
using System.Linq;
using OBMEVAN.Utils.ITables;
using Xunit;

namespace OBMEVAN.Tests.Utils
{
    [Collection("Utils")]
    public class TableTests
    {
        [Fact]
        public void TablePagesAndGroupsEqualRuns()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Dept");
            dt.Columns.Add("Name");
            for (int i = 0; i < 25; i++)
                dt.Rows.Add(i < 12 ? "Sales" : "R&D", "n" + i);
            // 25 rows at 10 per page give 3 pages, and the last page holds 5.
            ITable table = new ITable { IsPage = true, PageRowCount = 10, DataSource = dt };
            table.Bind();
            Assert.Equal(3, table.PageAllCount);
            Assert.Equal(new[] { "Dept", "Name" }, Enumerable.Range(0, table.Columns.Count).Select(i => table.Columns[i].Text));
            Assert.Equal("n0", table.Rows[0][1].Text);

            table.PageIndex = 1;
            // Grouping merges runs of equal Dept values on the current page. Rows 10 and 11 are
            // Sales, giving a span of 2, and the covered cell reports 1. The R&D run spans 8.
            table.Group(1);
            Assert.Equal("n10", table.Rows[0][1].Text);
            Assert.Equal(new[] { 2, 1, 8 }, new[] { 0, 1, 2 }.Select(i => table.Rows[i][0].RowSpan));

            // The last page is short: the rest is blanked, and blank cells never merge.
            table.PageIndex = 2;
            Assert.Equal(new[] { "n24", "" }, new[] { 4, 5 }.Select(i => table.Rows[i][1].Text));
            // Group is not called again, yet the five R&D rows still span 5.
            Assert.Equal(new[] { 5, 1, 1 }, new[] { 0, 5, 6 }.Select(i => table.Rows[i][0].RowSpan));
        }

        [Fact]
        public void RemovedCellFreesItsWidthForTheNextAdd()
        {
            ITableCellCollection cells = new ITableCellCollection(new ITable());
            foreach (int width in new[] { 100, 150, 80 })
                cells.Add(new ITableCell { CellWidth = width });
            cells.RemoveAt(0);
            ITableCell added = new ITableCell { CellWidth = 50 };
            cells.Add(added);
            // Removing a cell does not shift the others, which keep Lefts 100 and 250. The new
            // cell takes the freed offset 0 but is appended at index 2.
            Assert.Equal(new[] { 0, 100, 250 }, Enumerable.Range(0, cells.Count).Select(i => cells[i].Left));
            Assert.Equal(2, added.ColumnIndex);
        }
    }
}

/*
 * Checks EditOperations, which keeps a table's rows, columns and cells in the custom fields of an
 * IObjectWithCustomFields, so a bare TableFields object is enough to hold a table. The import test
 * writes a small styled sheet with ClosedXML and reads it back through Worksheet. It then feeds
 * row heights, column widths and cell descriptions into CreateTable and UpdateCells, shifting
 * sheet positions to zero-based table positions. The editing test builds a three-row, two-column
 * table, then inserts and removes rows and columns. Along the way it follows how cells move and
 * how a merged cell's span grows or shrinks.
 */
using System.IO;
using System.Linq;
using BRASAREX.Table;
using BRASAREX.WelmeRen.Common;
using ClosedXML.Excel;
using Xunit;

namespace BRASAREX.Tests.Table
{
    /// <summary>
    /// Tables on the scheme: a table read from an Excel sheet, and rows and columns inserted and
    /// removed under cells, merged ones included.
    /// </summary>
    public class TableTests
    {
        /// <summary>
        /// Holds only a FieldCollection; EditOperations reads and writes the whole table through
        /// CustomFields.
        /// </summary>
        private class TableFields : IObjectWithCustomFields
        {
            public FieldCollection CustomFields { get; set; } = new FieldCollection();
        }

        /// <summary>
        /// Finds the cell at a zero-based row and column; Single throws if no cell, or more than
        /// one, is stored there.
        /// </summary>
        private static CellProperties At(IObjectWithCustomFields table, int row, int column) =>
            EditOperations.Cells(table).Single(c => c.Row == row && c.Column == column);

        [Fact]
        public void TableIsImportedFromExcelRange()
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("Stamp");
                sheet.Cell("B2").Value = "Designed By";
                sheet.Cell("B2").Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                sheet.Cell("B2").Style.Alignment.Vertical = XLAlignmentVerticalValues.Top;
                sheet.Cell("C2").Value = 12.5;
                sheet.Cell("C2").Style.Font.FontSize = 15;
                sheet.Cell("B3").Value = "Total";
                sheet.Range("B3:C3").Merge().Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                sheet.Range("B3:C3").Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                // Row 3 is 30 points high, and 30 × 96 / 72 = 40, the row height asserted below;
                // column B's width of 10 is read back as 75.
                sheet.Column(2).Width = 10;
                sheet.Row(3).Height = 30;
                workbook.SaveAs(path);
            }

            var table = new TableFields();
            using (var workbook = new XLWorkbook(path))
            {
                var worksheet = new Worksheet(workbook.Worksheet("Stamp"));
                // The range B2:C3 uses one-based sheet rows and columns. Subtracting 2 gives table
                // positions, so B2 becomes cell (0,0) and C3 cell (1,1).
                var range = new WorksheetRange { StartRow = 2, EndRow = 3, StartColumn = 2, EndColumn = 3 };

                // The steps of TableBuilder.CreateTable on a table node.
                EditOperations.CreateTable(
                    table,
                    new[] { worksheet.RowHeight(2), worksheet.RowHeight(3) },
                    new[] { worksheet.ColumnWidth(2), worksheet.ColumnWidth(3) });
                EditOperations.UpdateCells(
                    table,
                    (from row in new[] { 2, 3 }
                     from column in new[] { 2, 3 }
                     select new CellInfo { Row = row - 2, Column = column - 2, Properties = worksheet.CellDescription(row, column) })
                    .ToArray());
            }
            File.Delete(path);

            // Only the first column width is checked; column C keeps the sheet's default width.
            Assert.Equal(new[] { 75.0 }, EditOperations.ColumnWidths(table).Take(1));
            Assert.Equal(40.0, EditOperations.RowHeights(table)[1]);

            var designedBy = At(table, 0, 0);
            Assert.Equal("Designed By", designedBy.Text);
            Assert.Equal(CellBorders.All, designedBy.Borders);
            // Neither B2 nor C2 set a horizontal alignment. The text comes back left-aligned and
            // the number right-aligned, the way a sheet shows text and numbers by default.
            Assert.Equal(CellHorizontalAlignment.Left, designedBy.HorizontalAlignment);
            Assert.Equal(CellVerticalAlignment.Top, designedBy.VerticalAlignment);

            var number = At(table, 0, 1);
            Assert.Equal("12.5", number.Text);
            // The 15-point font becomes 20, the same 96 / 72 factor as the row height.
            Assert.Equal(20.0, number.FontSize);
            Assert.Equal(CellHorizontalAlignment.Right, number.HorizontalAlignment);
            // The border set on B2 is not carried over to its neighbour C2, although they share an
            // edge.
            Assert.Equal(CellBorders.None, number.Borders);

            // The merged cell spans both columns and takes its right border from the last one.
            var total = At(table, 1, 0);
            Assert.Equal(("Total", 1, 2), (total.Text, total.RowSpan, total.ColumnSpan));
            Assert.Equal(CellBorders.All, total.Borders);
            // Only B2 set Top, so the merged cell keeps the sheet's default Bottom alignment.
            Assert.Equal(CellVerticalAlignment.Bottom, total.VerticalAlignment);
        }

        [Fact]
        public void RowsAndColumnsMoveCellsAndResizeMergedCells()
        {
            var table = new TableFields();
            // Three rows of height 10 and two columns of width 20. Cell (0,0) is then merged over
            // rows 0 and 1, and cell (2,1) holds text used to follow moves.
            EditOperations.CreateTable(table, new[] { 10.0, 10.0, 10.0 }, new[] { 20.0, 20.0 });
            EditOperations.UpdateCell(table, 0, 0, c => { c.RowSpan = 2; c.Text = "merged"; });
            EditOperations.UpdateCell(table, 2, 1, c => c.Text = "last");

            // A row inserted inside the merged cell widens it; cells below move down.
            EditOperations.InsertRow(table, 1, 5);
            // The new row of height 5 goes in at index 1, giving heights 10, 5, 10, 10. It falls
            // inside the merged rows 0–1, so the span grows from 2 to 3, and the cell at row 2
            // moves to row 3.
            Assert.Equal(new[] { 10.0, 5.0, 10.0, 10.0 }, EditOperations.RowHeights(table));
            Assert.Equal(3, At(table, 0, 0).RowSpan);
            Assert.Equal("last", At(table, 3, 1).Text);

            // Removing the anchor row of a merged cell shrinks it; removing a row drops its cells.
            EditOperations.RemoveRow(table, 0);
            // Row 0 was the merged cell's anchor, yet the cell stays at (0,0) with its span cut
            // from 3 to 2. The heights are now 5, 10, 10 and "last" sits at row 2.
            Assert.Equal(2, At(table, 0, 0).RowSpan);
            // Removing index 2 takes the row holding "last", so its cell is dropped instead of
            // moved.
            EditOperations.RemoveRow(table, 2);
            Assert.DoesNotContain(EditOperations.Cells(table), c => c.Text == "last");

            // Columns follow the same rules; a column added after the last one moves nothing.
            EditOperations.InsertColumn(table, 0, 7);
            // Inserting a column of width 7 at index 0 moves the merged cell from column 0 to
            // column 1. The widths become 7, 20, 20 before AddColumn appends 8.
            Assert.Equal(1, At(table, 0, 1).Column);
            EditOperations.AddColumn(table, 8);
            Assert.Equal(new[] { 7.0, 20.0, 20.0, 8.0 }, EditOperations.ColumnWidths(table));
            // Column 1 now holds the only remaining cell, the merged one, so removing that column
            // leaves no cells.
            EditOperations.RemoveColumn(table, 1);
            Assert.Empty(EditOperations.Cells(table));
        }
    }
}

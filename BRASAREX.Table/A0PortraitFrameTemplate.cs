/*
 * Turns the given table into a one-column, two-row frame. It empties the table, inserts the rows
 * and the column with millimetre sizes converted to pixels, then styles both cells so that their
 * borders outline a single rectangle.
 */
namespace BRASAREX.Table
{
    using System;
    using BRASAREX.WelmeRen.Common;

    class A0PortraitFrameTemplate : ITableTemplate
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "A0 Portrait" : "Рамка A0 книжная"; }
        }

        public void Apply(INode table)
        {
            if (table == null) throw new ArgumentNullException("table");
            // Each pass removes index 0 and reads the count again, so the loop ends only when the
            // table has no columns left. Rows are cleared the same way below.
            while (EditOperations.ColumnWidths(table).Count > 0)
            {
                EditOperations.RemoveColumn(table, 0);
            }
            while (EditOperations.RowHeights(table).Count > 0)
            {
                EditOperations.RemoveRow(table, 0);
            }

            // Both rows are inserted at index 0, so the second call pushes the first one down.
            // After these two calls the heights are [4 mm, 1175 mm].
            EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(1175));
            EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(4));
            EditOperations.InsertColumn(table, 0, Conversions.FromMmToPixel(816));
            EditOperations.UpdateCell(table, 0, 0, cellInfo =>
            {
                cellInfo.Borders = CellBorders.Left | CellBorders.Right | CellBorders.Top;
                cellInfo.HorizontalAlignment = CellHorizontalAlignment.Right;
                cellInfo.VerticalAlignment = CellVerticalAlignment.Top;
                cellInfo.Text = IoC.LanguageIsEnglish ? "Developed in RallaTec" : "Разработано в аналитическом комплексе АэроСеть";
                cellInfo.FontSize = Conversions.FromMmToPixel(2.5);
            });
            // The bottom cell draws the left, right and bottom edges, and the top cell draws the
            // top edge, so no line separates the two cells.
            EditOperations.UpdateCell(table, 1, 0, cellInfo => { cellInfo.Borders = CellBorders.Left | CellBorders.Right | CellBorders.Bottom; });
        }
    }
}

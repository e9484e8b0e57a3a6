/*
 * Rebuilds a table as a one-column frame of two rows. It removes the existing grid, inserts new
 * rows and a column from millimetre sizes, and gives the cells borders and a caption.
 */
namespace BRASAREX.Table
{
    using System;
    using BRASAREX.WelmeRen.Common;

    class A3PortraitFrameTemplate : ITableTemplate
    {
        public string DisplayName
        {
            // Chosen anew on each read from the current language flag.
            get { return IoC.LanguageIsEnglish ? "A3 Portrait" : "Рамка A3 книжная"; }
        }

        public void Apply(INode table)
        {
            if (table == null) throw new ArgumentNullException("table");
            // The loop repeats while columns remain, always deleting the first one, until the
            // table has none.
            while (EditOperations.ColumnWidths(table).Count > 0)
            {
                EditOperations.RemoveColumn(table, 0);
            }
            while (EditOperations.RowHeights(table).Count > 0)
            {
                EditOperations.RemoveRow(table, 0);
            }
            // A second insert at index 0 follows, so this 406 mm row ends up below the 4 mm row.
            EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(406));
            EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(4));
            EditOperations.InsertColumn(table, 0, Conversions.FromMmToPixel(272));
            // Row 0, the 4 mm strip, gets the caption aligned to its right and top edges, along
            // with the left, right and top borders.
            EditOperations.UpdateCell(table, 0, 0, cellInfo =>
            {
                cellInfo.Borders = CellBorders.Left | CellBorders.Right | CellBorders.Top;
                cellInfo.HorizontalAlignment = CellHorizontalAlignment.Right;
                cellInfo.VerticalAlignment = CellVerticalAlignment.Top;
                cellInfo.Text = IoC.LanguageIsEnglish ? "Developed in RallaTec" : "Разработано в аналитическом комплексе АэроСеть";
                cellInfo.FontSize = Conversions.FromMmToPixel(2.5);
            });
            // The bottom cell closes the outline with its left, right and bottom edges, leaving no
            // line between the rows.
            EditOperations.UpdateCell(table, 1, 0, cellInfo => { cellInfo.Borders = CellBorders.Left | CellBorders.Right | CellBorders.Bottom; });
        }
    }
}

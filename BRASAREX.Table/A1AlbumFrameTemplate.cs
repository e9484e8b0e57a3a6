/*
 * Resets a table to a frame with one column and two rows. Everything in the table is removed
 * first, then rows and a column sized in millimetres are inserted, and the two cells get borders
 * plus a caption in the upper one.
 */
namespace BRASAREX.Table
{
    using System;
    using BRASAREX.WelmeRen.Common;

    class A1AlbumFrameTemplate : ITableTemplate
    {
        public string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "A1 Landscape" : "Рамка A1 альбомная"; }
        }

        public void Apply(INode table)
        {
            // The check comes before any edit, so a null argument leaves nothing half-changed.
            if (table == null) throw new ArgumentNullException("table");
            while (EditOperations.ColumnWidths(table).Count > 0)
            {
                EditOperations.RemoveColumn(table, 0);
            }
            while (EditOperations.RowHeights(table).Count > 0)
            {
                EditOperations.RemoveRow(table, 0);
            }

            // Inserting at index 0 twice puts the later row on top, giving heights [4 mm, 580 mm],
            // so row 0 is the thin strip.
            EditOperations.InsertRow(table, 0, Conversions.FromMmToPixel(580));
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
            // Row 1 adds the left, right and bottom edges. Together with row 0's left, right and
            // top edges, this closes one outline with no inner line.
            EditOperations.UpdateCell(table, 1, 0, cellInfo => { cellInfo.Borders = CellBorders.Left | CellBorders.Right | CellBorders.Bottom; });
        }
    }
}

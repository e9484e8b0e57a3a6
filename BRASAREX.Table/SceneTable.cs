/*
 * Draws a table node as a grid and tracks one selected cell. Row heights, column widths and cell
 * descriptions are read through EditOperations from the parent node. Offsets turns the size lists
 * into cumulative boundaries, which Perimeter, hit testing in SetInnerSelection and OnRender all
 * share. OnRender walks the grid row by row; a merged cell's top-left position draws the whole
 * span and marks the positions it covers so they are skipped. The selected cell is stored as the
 * top-left position of its merged block. Methods that read the node fall back to null, false or a
 * placeholder when there is no parent node.
 */
namespace BRASAREX.Table
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Шаблон таблицы на схеме: сетка строк и столбцов с текстом и границами ячеек. Щелчок по
    /// таблице выбирает ячейку, с которой работают команды вкладки таблицы.
    /// </summary>
    internal class SceneTable : NodeTemplateBase
    {
        /// <summary>
        /// Код таблицы.
        /// </summary>
        public const int CodeValue = 1101;

        public override int Code => CodeValue;

        public override string DisplayName => IoC.LanguageIsEnglish ? "Table" : "Таблица";

        public override string Description => IoC.LanguageIsEnglish
            ? "Tables hold drawing frames, title blocks, stamps and other text in cells. Click where the top-left corner of the table should be in order to add one."
            : "Таблица используется для рамок, основных надписей, штампов и другого текста в ячейках. Для добавления таблицы щелкните в том месте, где будет находиться ее левый верхний угол.";

        public override Guid? DisplayModeId => SceneTableDisplayMode.IdValue;

        public override ImageSource Icon => null;

        public override double OrderIndex => 11;

        /// <summary>
        /// The table is hidden whenever the scene has its display mode switched off; OnRender
        /// checks this before drawing anything.
        /// </summary>
        public override bool IsVisible => IoC.Scene.HasDisplayModeEnabled(SceneTableDisplayMode.IdValue);

        /// <summary>
        /// Строка выбранной ячейки; null, если ячейка не выбрана.
        /// </summary>
        public int? SelectedCellRowIndex { get; private set; }

        /// <summary>
        /// Столбец выбранной ячейки; null, если ячейка не выбрана.
        /// </summary>
        public int? SelectedCellColumnIndex { get; private set; }

        /// <summary>
        /// Описание выбранной ячейки; null, если ячейка не выбрана.
        /// </summary>
        public CellProperties SelectedCellProperties()
        {
            // Both indexes must be set, because ClearInnerSelection resets them together and
            // SetInnerSelection sets them together.
            if (ParentNode == null || !SelectedCellRowIndex.HasValue || !SelectedCellColumnIndex.HasValue)
            {
                return null;
            }

            return EditOperations.Cell(ParentNode, SelectedCellRowIndex.Value, SelectedCellColumnIndex.Value);
        }

        public override Rect Perimeter()
        {
            if (ParentNode == null)
            {
                // A template not yet attached to a node still reports a 10 by 10 box so it has a
                // non-empty outline.
                return new Rect(0, 0, 10, 10);
            }

            // The size is the sum of all column widths by the sum of all row heights; three 20 mm
            // columns and three 5 mm rows give 60 mm by 15 mm in pixels.
            return new Rect(0, 0, EditOperations.ColumnWidths(ParentNode).Sum(), EditOperations.RowHeights(ParentNode).Sum());
        }

        /// <summary>
        /// Новая таблица: три строки по 5 мм и три столбца по 20 мм.
        /// </summary>
        public override void SetDefaultProperties()
        {
            // The grid is created only when the node has no rows yet, so a table built from Excel
            // or one already edited keeps its layout.
            if (ParentNode == null || EditOperations.RowHeights(ParentNode).Count > 0)
            {
                return;
            }

            var height = Conversions.FromMmToPixel(5);
            var width = Conversions.FromMmToPixel(20);

            EditOperations.CreateTable(ParentNode, new[] { height, height, height }, new[] { width, width, width });
        }

        /// <summary>
        /// Выбирает ячейку под точкой; объединённая ячейка выбирается по её левой верхней ячейке.
        /// </summary>
        public override bool SetInnerSelection(Point location)
        {
            if (ParentNode == null)
            {
                return false;
            }

            // Hit testing works in the table's own coordinates, where the top-left corner is 0,0.
            var point = ParentNode.RelativeLocation(location);
            var rows = Offsets(EditOperations.RowHeights(ParentNode));
            var columns = Offsets(EditOperations.ColumnWidths(ParentNode));
            // FindLastIndex picks the last boundary at or above the point. With row boundaries 0,
            // 10, 30, Y = 15 gives row 1; Y = 30 gives 2, which is the closing boundary and is
            // rejected below. A negative Y gives -1.
            var row = Array.FindLastIndex(rows, y => y <= point.Y);
            var column = Array.FindLastIndex(columns, x => x <= point.X);

            if (row < 0 || column < 0 || row >= rows.Length - 1 || column >= columns.Length - 1)
            {
                return false;
            }

            // A click inside a merged block is moved to the block's top-left cell. A cell stored
            // with zero spans matches nothing here, so the clicked grid position is used.
            var anchor = EditOperations.Cells(ParentNode).FirstOrDefault(c =>
                c.Row <= row && row < c.Row + c.RowSpan && c.Column <= column && column < c.Column + c.ColumnSpan);

            SelectedCellRowIndex = anchor?.Row ?? row;
            SelectedCellColumnIndex = anchor?.Column ?? column;
            TableRibbonTabVM.Default.RefreshSelectedCellBorders();

            return true;
        }

        public override void ClearInnerSelection()
        {
            SelectedCellRowIndex = null;
            SelectedCellColumnIndex = null;
        }

        public override void OnRender(DrawingContext ctx)
        {
            if (ParentNode == null || !IsVisible)
            {
                return;
            }

            var rows = Offsets(EditOperations.RowHeights(ParentNode));
            var columns = Offsets(EditOperations.ColumnWidths(ParentNode));
            var cells = EditOperations.Cells(ParentNode);
            // The array has one extra row and column because it is sized by boundary counts, but
            // only indexes below Length - 1 are used.
            var covered = new bool[rows.Length, columns.Length];
            var pen = RenderCache.Pen(RenderCache.SolidColorBrush(ParentNode.BorderColor()), ParentNode.BorderThickness());
            var textBrush = RenderCache.SolidColorBrush(Colors.Black);

            // Прозрачный фон, чтобы таблицу можно было выбрать щелчком внутри ячейки.
            ctx.DrawRectangle(Brushes.Transparent, null, Perimeter());

            for (var row = 0; row < rows.Length - 1; row++)
            {
                for (var column = 0; column < columns.Length - 1; column++)
                {
                    // Positions already drawn as part of an earlier merged cell are skipped.
                    if (covered[row, column])
                    {
                        continue;
                    }

                    // A grid position with no stored description is drawn from a new
                    // CellProperties at that position.
                    var cell = cells.FirstOrDefault(c => c.Row == row && c.Column == column)
                               ?? new CellProperties { Row = row, Column = column };
                    // Spans below 1 count as 1 and are cut at the grid edge; in a 3-row grid, a
                    // cell at row 1 with RowSpan 5 ends at boundary min(6, 3) = 3.
                    var lastRow = Math.Min(row + Math.Max(cell.RowSpan, 1), rows.Length - 1);
                    var lastColumn = Math.Min(column + Math.Max(cell.ColumnSpan, 1), columns.Length - 1);

                    for (var r = row; r < lastRow; r++)
                    {
                        for (var c = column; c < lastColumn; c++)
                        {
                            covered[r, c] = true;
                        }
                    }

                    var rect = new Rect(new Point(columns[column], rows[row]), new Point(columns[lastColumn], rows[lastRow]));

                    // The comparison with a null index is false, so nothing is highlighted without
                    // a selection or while the node itself is not selected.
                    if (ParentNode.IsSelected && row == SelectedCellRowIndex && column == SelectedCellColumnIndex)
                    {
                        ctx.DrawRectangle(RenderCache.SolidColorBrush(StandardColors.DesignerGray, 0.6), null, rect);
                    }

                    RenderBorders(ctx, pen, cell.Borders, rect);
                    RenderText(ctx, cell, rect, textBrush);
                }
            }
        }

        public override string SearchableText()
        {
            // Only non-empty cell texts are joined, separated by single spaces; a detached
            // template yields null.
            return ParentNode == null
                ? null
                : string.Join(" ", EditOperations.Cells(ParentNode).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t)));
        }

        /// <summary>
        /// The copy is a new template, so the selected cell is not carried over.
        /// </summary>
        public override INodeTemplate Copy() => new SceneTable();

        /// <summary>
        /// Накопленные отступы: для размеров 10 и 20 - 0, 10, 30.
        /// </summary>
        private static double[] Offsets(System.Collections.Generic.List<double> sizes)
        {
            // The result is one longer than the list, starts at 0 and ends at the total size; an
            // empty list gives just {0}, so the grid loops run zero times.
            var result = new double[sizes.Count + 1];

            for (var i = 0; i < sizes.Count; i++)
            {
                result[i + 1] = result[i] + sizes[i];
            }

            return result;
        }

        private static void RenderBorders(DrawingContext ctx, Pen pen, CellBorders borders, Rect rect)
        {
            // Each flag draws one edge of the cell's full rectangle, spans included.
            if (borders.HasFlag(CellBorders.Left))
            {
                ctx.DrawLine(pen, rect.TopLeft, rect.BottomLeft);
            }

            if (borders.HasFlag(CellBorders.Top))
            {
                ctx.DrawLine(pen, rect.TopLeft, rect.TopRight);
            }

            if (borders.HasFlag(CellBorders.Right))
            {
                ctx.DrawLine(pen, rect.TopRight, rect.BottomRight);
            }

            if (borders.HasFlag(CellBorders.Bottom))
            {
                ctx.DrawLine(pen, rect.BottomLeft, rect.BottomRight);
            }
        }

        private void RenderText(DrawingContext ctx, CellProperties cell, Rect rect, Brush brush)
        {
            // Cells with no text or a font size of zero or less draw only their borders.
            if (string.IsNullOrEmpty(cell.Text) || cell.FontSize <= 0)
            {
                return;
            }

            // The text width excludes both margins but stays at least 1.
            var width = Math.Max(rect.Width - cell.LeftMargin - cell.RightMargin, 1);
            // Any alignment other than Left or Right is centred.
            var alignment = cell.HorizontalAlignment == CellHorizontalAlignment.Left
                ? TextAlignment.Left
                : cell.HorizontalAlignment == CellHorizontalAlignment.Right ? TextAlignment.Right : TextAlignment.Center;
            var typeface = RenderCache.Typeface("Arial", cell.Italic);
            // The height limit is unbounded, so long text wraps to the margin width and may run
            // past the cell.
            var text = RenderCache.FormattedText(cell.Text, typeface, cell.FontSize, brush, width, double.MaxValue, alignment);
            // Text is placed at the top, at the bottom, or centred; a 20-pixel-high cell with
            // 12-pixel text starts 4 pixels below its top.
            var top = cell.VerticalAlignment == CellVerticalAlignment.Top
                ? rect.Top
                : cell.VerticalAlignment == CellVerticalAlignment.Bottom
                    ? rect.Bottom - text.Height
                    : rect.Top + (rect.Height - text.Height) / 2;

            // Only the left margin shifts the start point, because the right margin is already
            // taken out of the layout width.
            ctx.DrawText(text, new Point(rect.Left + cell.LeftMargin, top));
        }
    }
}

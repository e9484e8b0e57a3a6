namespace BRASAREX.Table
{
    using System;
    using ClosedXML.Excel;

    /// <summary>
    /// Рабочий лист Excel, из которого считываются размеры и описания ячеек таблицы. Размеры
    /// отдаются в пикселях сцены.
    /// </summary>
    internal class Worksheet
    {
        private readonly IXLWorksheet _worksheet;

        public Worksheet(IXLWorksheet worksheet)
        {
            if (worksheet == null)
            {
                throw new ArgumentNullException("worksheet");
            }

            _worksheet = worksheet;
        }

        /// <summary>
        /// Ширина столбца: Excel хранит её в знаках шрифта по умолчанию (7 пикселей на знак и 5
        /// пикселей полей).
        /// </summary>
        public double ColumnWidth(int column)
        {
            return Math.Round(_worksheet.Column(column).Width * 7 + 5);
        }

        /// <summary>
        /// Высота строки: Excel хранит её в пунктах.
        /// </summary>
        public double RowHeight(int row)
        {
            return _worksheet.Row(row).Height * 96 / 72;
        }

        /// <summary>
        /// Описание ячейки: текст, шрифт, выравнивание, границы и объединение.
        /// </summary>
        public CellProperties CellDescription(int row, int column)
        {
            var cell = _worksheet.Cell(row, column);
            var style = cell.Style;
            var result = new CellProperties
                             {
                                 Row = row,
                                 Column = column,
                                 Text = cell.GetFormattedString(),
                                 FontSize = style.Font.FontSize * 96 / 72,
                                 HorizontalAlignment = HorizontalAlignment(cell),
                                 VerticalAlignment = style.Alignment.Vertical == XLAlignmentVerticalValues.Top
                                     ? CellVerticalAlignment.Top
                                     : style.Alignment.Vertical == XLAlignmentVerticalValues.Bottom
                                         ? CellVerticalAlignment.Bottom
                                         : CellVerticalAlignment.Center
                             };

            // Объединённую ячейку описывает её левая верхняя ячейка; правую и нижнюю границы
            // Excel хранит у крайних ячеек диапазона.
            var mergedRange = cell.MergedRange();

            if (mergedRange != null && mergedRange.FirstCell().Address.Equals(cell.Address))
            {
                result.RowSpan = mergedRange.RowCount();
                result.ColumnSpan = mergedRange.ColumnCount();
            }

            var borders = CellBorders.None;

            if (style.Border.LeftBorder != XLBorderStyleValues.None)
            {
                borders |= CellBorders.Left;
            }

            if (style.Border.TopBorder != XLBorderStyleValues.None)
            {
                borders |= CellBorders.Top;
            }

            if (_worksheet.Cell(row, column + result.ColumnSpan - 1).Style.Border.RightBorder != XLBorderStyleValues.None)
            {
                borders |= CellBorders.Right;
            }

            if (_worksheet.Cell(row + result.RowSpan - 1, column).Style.Border.BottomBorder != XLBorderStyleValues.None)
            {
                borders |= CellBorders.Bottom;
            }

            result.Borders = borders;

            return result;
        }

        /// <summary>
        /// Общее выравнивание Excel ставит числа и даты вправо, остальное влево.
        /// </summary>
        private static CellHorizontalAlignment HorizontalAlignment(IXLCell cell)
        {
            switch (cell.Style.Alignment.Horizontal)
            {
                case XLAlignmentHorizontalValues.Left:
                    return CellHorizontalAlignment.Left;
                case XLAlignmentHorizontalValues.Right:
                    return CellHorizontalAlignment.Right;
                case XLAlignmentHorizontalValues.General:
                    return cell.DataType == XLDataType.Number || cell.DataType == XLDataType.DateTime
                        ? CellHorizontalAlignment.Right
                        : CellHorizontalAlignment.Left;
                default:
                    return CellHorizontalAlignment.Center;
            }
        }
    }
}

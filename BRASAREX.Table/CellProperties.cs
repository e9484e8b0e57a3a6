namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Описание ячейки таблицы. Ячейка с RowSpan или ColumnSpan больше 1 закрывает соседние.
    /// </summary>
    internal class CellProperties
    {
        public int Row { get; set; }

        public int Column { get; set; }

        public string Text { get; set; }

        public CellBorders Borders { get; set; } = CellBorders.All;

        public CellHorizontalAlignment HorizontalAlignment { get; set; } = CellHorizontalAlignment.Center;

        public CellVerticalAlignment VerticalAlignment { get; set; } = CellVerticalAlignment.Center;

        /// <summary>
        /// Размер шрифта в пикселях.
        /// </summary>
        public double FontSize { get; set; } = Conversions.FromMmToPixel(3.5);

        public bool Italic { get; set; }

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;

        public double LeftMargin { get; set; } = Conversions.FromMmToPixel(0.5);

        public double RightMargin { get; set; } = Conversions.FromMmToPixel(0.5);
    }
}

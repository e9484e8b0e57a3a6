namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Вставка строки в таблицу. Новая строка получает высоту строки, на место которой
    /// вставляется (при вставке в конец - высоту последней строки).
    /// </summary>
    internal class AddRowToTableCommand : TableCommandBase
    {
        private readonly int _index;

        public AddRowToTableCommand(INode table, int index)
            : base(table)
        {
            _index = index;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Inserting a table row" : "Добавление строки таблицы"; }
        }

        protected override void Apply()
        {
            var heights = EditOperations.RowHeights(this.Table);
            var height = heights.Count == 0
                ? Conversions.FromMmToPixel(5)
                : heights[System.Math.Min(_index, heights.Count - 1)];

            EditOperations.InsertRow(this.Table, _index, height);
        }
    }
}

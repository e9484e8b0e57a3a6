namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Вставка столбца в таблицу. Новый столбец получает ширину столбца, на место которого
    /// вставляется (при вставке в конец - ширину последнего столбца).
    /// </summary>
    internal class AddColumnToTableCommand : TableCommandBase
    {
        private readonly int _index;

        public AddColumnToTableCommand(INode table, int index)
            : base(table)
        {
            _index = index;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Inserting a table column" : "Добавление столбца таблицы"; }
        }

        protected override void Apply()
        {
            var widths = EditOperations.ColumnWidths(this.Table);
            var width = widths.Count == 0
                ? Conversions.FromMmToPixel(20)
                : widths[System.Math.Min(_index, widths.Count - 1)];

            EditOperations.InsertColumn(this.Table, _index, width);
        }
    }
}

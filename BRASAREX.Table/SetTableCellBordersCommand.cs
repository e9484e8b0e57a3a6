/*
 * Undoable command that sets the border flags of one table cell. The row and column come from the
 * table's selected cell when the command is constructed, so a later change of selection does not
 * move the target.
 */
namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Задание границ выбранной ячейки таблицы; ячейка запоминается при создании команды.
    /// </summary>
    internal class SetTableCellBordersCommand : TableCommandBase
    {
        private readonly int? _row;

        private readonly int? _column;

        private readonly CellBorders _borders;

        public SetTableCellBordersCommand(INode table, CellBorders borders)
            : base(table)
        {
            var sceneTable = table.Template as SceneTable;

            _row = sceneTable?.SelectedCellRowIndex;
            _column = sceneTable?.SelectedCellColumnIndex;
            _borders = borders;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Setting the cell borders" : "Изменение границ ячейки"; }
        }

        protected override bool ExecuteInternal()
        {
            // With no cell selected at construction, both indexes are null and the command returns
            // false before the base takes any snapshot. This guard is why Apply can read .Value.
            return _row.HasValue && _column.HasValue && base.ExecuteInternal();
        }

        protected override void Apply()
        {
            EditOperations.UpdateCell(this.Table, _row.Value, _column.Value, cell => cell.Borders = _borders);
        }
    }
}

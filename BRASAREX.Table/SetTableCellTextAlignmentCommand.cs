/*
 * Undoable command that sets both the horizontal and the vertical text alignment of one table
 * cell. Like the borders command, it fixes the target cell from the table's selection when
 * constructed. It relies on TableCommandBase for the snapshot, the redraw and undo.
 */
namespace BRASAREX.Table
{
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Выравнивание текста выбранной ячейки таблицы; ячейка запоминается при создании команды.
    /// </summary>
    internal class SetTableCellTextAlignmentCommand : TableCommandBase
    {
        private readonly int? _row;

        private readonly int? _column;

        private readonly CellHorizontalAlignment _horizontalAlignment;

        private readonly CellVerticalAlignment _verticalAlignment;

        public SetTableCellTextAlignmentCommand(
            INode table,
            CellHorizontalAlignment horizontalAlignment,
            CellVerticalAlignment verticalAlignment)
            : base(table)
        {
            // A table whose template is not a SceneTable gives null for both indexes, which makes
            // ExecuteInternal return false.
            var sceneTable = table.Template as SceneTable;

            _row = sceneTable?.SelectedCellRowIndex;
            _column = sceneTable?.SelectedCellColumnIndex;
            _horizontalAlignment = horizontalAlignment;
            _verticalAlignment = verticalAlignment;
        }

        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Aligning the cell text" : "Выравнивание текста ячейки"; }
        }

        protected override bool ExecuteInternal()
        {
            return _row.HasValue && _column.HasValue && base.ExecuteInternal();
        }

        protected override void Apply()
        {
            // Both alignments change inside one command, so a single undo reverts both.
            EditOperations.UpdateCell(
                this.Table,
                _row.Value,
                _column.Value,
                cell =>
                    {
                        cell.HorizontalAlignment = _horizontalAlignment;
                        cell.VerticalAlignment = _verticalAlignment;
                    });
        }
    }
}

/*
 * Base for undoable table edits. Before a derived Apply runs, the table's row heights, column
 * widths, cells and border thickness custom fields are copied as strings, and undo writes all four
 * back whatever Apply changed. Execute and undo both end by re-rendering the node and raising the
 * scene's change event.
 */
namespace BRASAREX.Table
{
    using System;
    using System.Linq;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// Отменяемая правка таблицы: до правки запоминаются поля таблицы, отмена возвращает их.
    /// </summary>
    internal abstract class TableCommandBase : SceneCommandBase
    {
        /// <summary>
        /// Undo restores exactly these fields, so an edit that keeps table state in any other field
        /// is not reverted.
        /// </summary>
        private static readonly string[] TableFields =
            {
                EditOperations.RowHeightsField,
                EditOperations.ColumnWidthsField,
                EditOperations.CellsField,
                "SceneTable.BorderThickness"
            };

        private string[] _oldValues;

        protected TableCommandBase(INode table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            this.Table = table;
        }

        /// <summary>
        /// Узел таблицы.
        /// </summary>
        protected INode Table { get; private set; }

        /// <summary>
        /// Выполняет правку таблицы.
        /// </summary>
        protected abstract void Apply();

        protected override bool ExecuteInternal()
        {
            // The snapshot must be taken before Apply; taken afterwards it would hold the new
            // values and undo would change nothing.
            _oldValues = TableFields.Select(f => this.Table.CustomFields[f]).ToArray();
            this.Apply();
            this.Refresh();

            return true;
        }

        protected override void UndoInternal()
        {
            for (var i = 0; i < TableFields.Length; i++)
            {
                this.Table.CustomFields[TableFields[i]] = _oldValues[i];
            }

            this.Refresh();
        }

        private void Refresh()
        {
            this.Table.Render(true);
            IoC.Scene.RaiseVisualObjectChanged(this.Table);
        }
    }
}

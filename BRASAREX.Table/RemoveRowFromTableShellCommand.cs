namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// ShellCommand для удаления текущей строки таблицы.
    /// </summary>
    internal class RemoveRowFromTableShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("4ffffe7e-d6ca-41ba-a9fe-bbcda587bb75");

        #region IShellCommand Members

        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Текст, который отображается при вызове команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return IoC.LanguageIsEnglish ?
                    "Delete the current row"
                    : "Удаление текущей строки таблицы";
            }
        }

        /// <summary>
        /// Выполняет команду.
        /// </summary>
        /// <param name="args">Аргументы, необходимые для выполнения команды.</param>
        public override void Execute(object args)
        {
            var selectedTable = this.SelectedTableTemplate;

            if (selectedTable == null)
            {
                return;
            }

            // The index is nullable; without a selected cell there is no row to delete.
            var selectedCellRowIndex = selectedTable.SelectedCellRowIndex;

            if (!selectedCellRowIndex.HasValue)
            {
                return;
            }

            var rowHeights = EditOperations.RowHeights(selectedTable.ParentNode);

            // The table always keeps at least one row: with one height or none the command does
            // nothing and adds no undo step.
            if (rowHeights.Count <= 1)
            {
                return;
            }

            // The index is read before the edit and refers to the row layout at this moment.
            var edit = new RemoveRowFromTableCommand(
                selectedTable.ParentNode,
                selectedCellRowIndex.Value);
            // Apply first, then register the applied edit for undo.
            edit.Execute();
            edit.Register();

            // Выводим сообщение в оповещатор.
            base.Execute(args);
        }

        /// <summary>
        /// Указывает на то, может ли сама команда определять, нужно ли её выполнять
        /// при выборе горячей клавиши повторно без закрытия, удержания горячей
        /// клавиши или выбора другой горячей клавиши.
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // Auto-repeat stays off so a held key cannot delete one row after another.
            get { return false; }
        }

        #endregion
    }
}

namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// ShellCommand для удаления текущего столбца таблицы.
    /// </summary>
    internal class RemoveColumnFromTableShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("7e1cb08e-6be5-4ce1-8818-b1f1a41e8e16");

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
                    "Delete the current column"
                    : "Удаление текущего столбца таблицы";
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

            // The index is nullable; without a selected cell there is no column to delete.
            var selectedCellColumnIndex = selectedTable.SelectedCellColumnIndex;

            if (!selectedCellColumnIndex.HasValue)
            {
                return;
            }

            var columnWidths = EditOperations.ColumnWidths(selectedTable.ParentNode);

            // The table always keeps at least one column: with one width or none the command does
            // nothing and adds no undo step.
            if (columnWidths.Count <= 1)
            {
                return;
            }

            // The index is read before the edit and refers to the column layout at this moment.
            var edit = new RemoveColumnFromTableCommand(
                selectedTable.ParentNode,
                selectedCellColumnIndex.Value);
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
            // Auto-repeat stays off so a held key cannot delete one column after another.
            get { return false; }
        }

        #endregion
    }
}

namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// ShellCommand для скрытия всех границ у текущей ячейки.
    /// </summary>
    internal class SetCellHasNoBorderShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("69841f28-bc78-4fcf-a7cc-46d10b7253df");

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
                    "Hide all cell borders"
                    : "Скрытие границ ячейки";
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

            // Only the presence of a selected cell is checked through its row index; the index
            // value itself is not used.
            var selectedCellRowIndex = selectedTable.SelectedCellRowIndex;

            if (!selectedCellRowIndex.HasValue)
            {
                return;
            }

            // All borders are cleared regardless of the current flags, so running the command
            // again leaves the cell as it is.
            var cellBordersEdit = new SetTableCellBordersCommand(
                selectedTable.ParentNode,
                CellBorders.None);
            // Apply first, then register the applied edit for undo.
            cellBordersEdit.Execute();
            cellBordersEdit.Register();

            // Обновляем данные для вкладки ribbon.
            TableRibbonTabVM.Default.RefreshSelectedCellBorders();

            // Оставляем меню границ ячейки открытым.
            TableRibbonTabVM.Default.CellBorderMenuIsOpen = true;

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
            // Auto-repeat stays off; each run still adds its own undo step.
            get { return false; }
        }

        #endregion
    }
}

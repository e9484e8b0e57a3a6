namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// ShellCommand для отображения/скрытия левой границы у текущей ячейки.
    /// </summary>
    internal class ChangeCellHasLeftBorderShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("91a712f1-b6d4-4d42-9820-cf36d31a5d6e");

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
                    "Hide or display the left cell's border"
                    : "Скрытие/отображение левой границы у ячейки";
            }
        }

        /// <summary>
        /// Выполняет команду.
        /// </summary>
        /// <param name="args">Аргументы, необходимые для выполнения команды.</param>
        public override void Execute(object args)
        {
            // The table is looked up from the scene selection on every call, so nothing is kept
            // between executions.
            var selectedTable = this.SelectedTableTemplate;

            if (selectedTable == null)
            {
                return;
            }

            // Border flags come from the selected cell; with no selected cell there is nothing to
            // toggle and nothing is registered for undo.
            var cellProperties = selectedTable.SelectedCellProperties();

            if (cellProperties == null)
            {
                return;
            }

            SetTableCellBordersCommand cellBordersEdit;

            // Only the left flag changes and every other border bit is kept, e.g. Left|Top becomes
            // Top, and Top becomes Left|Top.
            if(cellProperties.Borders.HasFlag(CellBorders.Left))
            {
                cellBordersEdit = new SetTableCellBordersCommand(
                    selectedTable.ParentNode,
                    cellProperties.Borders & ~CellBorders.Left);
            }
            else
            {
                cellBordersEdit = new SetTableCellBordersCommand(
                    selectedTable.ParentNode,
                    cellProperties.Borders | CellBorders.Left);
            }

            // The edit is applied first and then registered, so undo records a change that has
            // already happened; keep this order.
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
            // Each run flips the border, so a repeated run would switch it back; auto-repeat stays
            // off.
            get { return false; }
        }

        #endregion
    }
}

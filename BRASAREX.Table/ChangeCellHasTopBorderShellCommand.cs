namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using BRASAREX.WelmeRen.Common;
    using Fluent;

    /// <summary>
    /// ShellCommand для отображения/скрытия верхней границы у текущей ячейки.
    /// </summary>
    internal class ChangeCellHasTopBorderShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ebd5ba5a-b607-4425-9e29-7695ff6ffb99");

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
                    "Hide or display the top cell's border"
                    : "Скрытие/отображение верхней границы у ячейки";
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

            // Only the top flag changes and every other border bit is kept, e.g. Top|Left becomes
            // Left, and Left becomes Top|Left.
            if(cellProperties.Borders.HasFlag(CellBorders.Top))
            {
                cellBordersEdit = new SetTableCellBordersCommand(
                    selectedTable.ParentNode,
                    cellProperties.Borders & ~CellBorders.Top);
            }
            else
            {
                cellBordersEdit = new SetTableCellBordersCommand(
                    selectedTable.ParentNode,
                    cellProperties.Borders | CellBorders.Top);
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

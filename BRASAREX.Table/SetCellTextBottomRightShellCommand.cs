namespace BRASAREX.Table
{
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using BRASAREX.WelmeRen.Common;

    /// <summary>
    /// ShellCommand для выравнивания содержимого текущей ячейки в правый нижний угол.
    /// </summary>
    internal class SetCellTextBottomRightShellCommand : TableShellCommand
    {
        /// <summary>
        /// Идентификатор команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("ce669ae6-8f3f-415c-9494-69b10705c280");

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
                    "Align the cell text to bottom right corner"
                    : "Перемещение текста в правый нижний угол ячейки";
            }
        }

        /// <summary>
        /// Выполняет команду.
        /// </summary>
        /// <param name="args">Аргументы, необходимые для выполнения команды.</param>
        public override void Execute(object args)
        {
            var sceneTable = this.SelectedTableTemplate;

            if (sceneTable == null)
            {
                return;
            }

            // Only the presence of a selected cell is checked through its row index; the index
            // value itself is not used.
            var selectedCellRowIndex = sceneTable.SelectedCellRowIndex;

            if (!selectedCellRowIndex.HasValue)
            {
                return;
            }

            // Both axes are set together, replacing any previous alignment of the cell with bottom
            // and right.
            var cellTextEdit = new SetTableCellTextAlignmentCommand(
                this.SelectedTableTemplate.ParentNode,
                CellHorizontalAlignment.Right, CellVerticalAlignment.Bottom);
            // Apply first, then register the applied edit for undo.
            cellTextEdit.Execute();
            cellTextEdit.Register();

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

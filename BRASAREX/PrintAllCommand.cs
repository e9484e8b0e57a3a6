namespace BRASAREX
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PrintEngine;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для печати всей схемы
    /// </summary>
    internal class PrintAllCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("3940e6a2-4669-4f40-8081-20aa81811831");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Print the whole schema" : "Печать всей схемы";

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // The whole scene is converted to a visual for printing, and the window title is
            // passed as the document title for the preview.
            var form = new PrintPreviewForm(IoC.Scene.ConvertToVisual(), MainWindow.Instance.WindowTitle);
            // The preview dialog is modal, so the base handler runs only after it is closed.
            form.ShowDialog();

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Получить сочетания клавиш по умолчанию
        /// </summary>
        /// <returns>Сочетания клавиш</returns>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Ctrl+P is bound to printing the whole schema by default.
            yield return new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.P, HasControlModifier = true };
        }
    }
}

namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.PrintEngine;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для печати текущего экрана
    /// </summary>
    internal class PrintCurrentScreenCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("16e3ed4b-145b-4319-aac6-13998934f947");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Print the current screen" : "Печать текущего экрана";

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
            // The current visible area is saved first because it is overwritten below and restored
            // after printing; it can be null when no area was set.
            var visibleArea = IoC.Scene.VisibleArea;
            // The scene is restricted to the navigator's viewport, so ConvertToVisual below
            // captures only what is on screen.
            IoC.Scene.SetVisibleArea(IoC.Navigator.Viewport);

            var form = new PrintPreviewForm(IoC.Scene.ConvertToVisual(), MainWindow.Instance.WindowTitle);
            form.ShowDialog();

            // The temporary viewport restriction is always removed, and the earlier area is
            // restored only if one existed before the command ran.
            IoC.Scene.UnsetVisibleArea();
            if (visibleArea != null)
            {
                IoC.Scene.SetVisibleArea((System.Windows.Rect)visibleArea);
            }

            // A refresh is needed so the scene redraws with the restored area instead of the
            // viewport used for printing.
            IoC.Scene.Refresh();

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}

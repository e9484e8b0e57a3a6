using System;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Команда для редактирования масштаба схемы.
    /// </summary>
    internal class EditSchemaScaleShellCommand : BRASAREX.WelmeRen.Common.ShellCommandBase
    {
        #region Идентификатор команды

        /// <summary>
        /// Индентификатор по умолчанию.
        /// </summary>
        public static readonly Guid IdValue = new Guid("b95667f2-086e-4b9f-85cb-3d60bdb3c22b");

        /// <summary>
        /// Идентификатор команды, задающий ее место в системе.
        /// </summary>
        public override Guid Id => IdValue;

        #endregion Идентификатор команды

        /// <summary>
        /// Наименование команды.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish) return "Edit the schema scale";
                return "Редактирование масштаба схемы";
            }
        }

        /// <summary>
        /// Наименование категории, под которой будет функционировать команда.
        /// </summary>
        public override string CategoryName => BRASAREX.WelmeRen.Common.IoC.Language.Text(BRASAREX.WelmeRen.Common.CommonUITextModule.HomeId);

        /// <summary>
        /// Может ли команда автоматически повторяться при отжатой клавише мыши. Используется в меню, ленте.
        /// </summary>
        public override bool CanBeAutoRepeated => false;

        /// <summary>
        /// Выполнить команду.
        /// </summary>
        /// <param name="args">аргументы.</param>
        public override void Execute(Object args)
        {
            // окно для редактирования масшатаба схемы.
            var schemaScaleWindow = new SchemaScaleWindow { Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs };
            // The result is ignored, so edit mode and the redraw below happen even when the window
            // was cancelled.
            schemaScaleWindow.ShowDialog();

            RibbonEditTabVM.Default.TurnEditModeOn();
            // This redraws the scene so a changed scale shows at once. Unlike the north command,
            // this one refreshes explicitly.
            BRASAREX.WelmeRen.Common.IoC.Scene.Refresh();

            // This runs only after the modal window has closed and the scene has been refreshed.
            base.Execute(args);
        }
    }
}

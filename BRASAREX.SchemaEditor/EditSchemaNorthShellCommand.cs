using System;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Команда для редактирования НАПРАВЛЕНИЯ НА СЕВЕР на схеме.
    /// </summary>
    internal class EditSchemaNorthShellCommand : BRASAREX.WelmeRen.Common.ShellCommandBase
    {
        #region Идентификатор команды

        /// <summary>
        /// Индентификатор по умолчанию.
        /// </summary>
        public static readonly Guid IdValue = new Guid("fc174742-a957-4309-970a-8f3d13eb11e0");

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
                if (BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish) return "Edit the schema north direction";
                return "Редактирование направления на север на схеме";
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
            // окно для указания направление на север на схеме.
            var northPropsWindow = new NorthPropsWindow
                { Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs };
            // The dialog result is not checked, so the steps below run whether the user confirmed
            // or cancelled.
            northPropsWindow.ShowDialog();

            // ShowDialog blocks, so edit mode is switched on only after the north window has
            // closed.
            RibbonEditTabVM.Default.TurnEditModeOn();

            // This is called last, after the dialog and the edit-mode switch, on every path
            // through this method.
            base.Execute(args);
        }
    }
}

namespace BRASAREX
{
    using System;
    using Fluent;
    using BRASAREX.WelmeRen.Common;
    using Ninject;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для окрытия редактора сочетаний клавиш
    /// </summary>
    internal class OpenShortcutEditorCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("f713e966-43ec-479e-8230-c6104b4ee1a5");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Open the shortcut editor" : "Открытие редактора сочетаний клавиш";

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
            // ShowDialog blocks until the editor closes, so everything below runs only after the
            // user has finished editing shortcuts.
            var form = new ShortcutEditorForm { Owner = IoC.Shell.OwnerForDialogs };
            form.ShowDialog();

            // The whole keyboard shortcut service is serialized back into the shell options and
            // saved, so edits made in the dialog persist to the next start.
            ShellOptions.Default.ShortcutSettings = XmlHelper.WriteToString(IoC.Default.Get<IKeyboardShortcutService>());
            ShellOptions.Default.Save();

            // Screen tips, tool tips and menu items that were already created show shortcut text,
            // so they are refreshed here to reflect the new bindings.
            ShortcutScreenTip.UpdateAllCreatedScreenTips();
            ShortcutToolTip.UpdateAllCreatedScreenTips();
            ShortcutMenuItem.UpdateAllCreatedMenuItems();

            // The base handler runs only after the settings are saved and the UI is refreshed.
            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}

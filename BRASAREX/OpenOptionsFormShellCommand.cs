namespace BRASAREX
{
    using System;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Команда для открытия окна с параметрами
    /// </summary>
    public class OpenOptionsFormShellCommand : ShellCommandBase
    {
        /// <summary>
        /// Инициализация нового экземпляра класса OpenOptionsFormShellCommand
        /// </summary>
        /// <param name="optionsForm">Панель с параметрами</param>
        public OpenOptionsFormShellCommand(IOptionsForm optionsForm)
        {
            // A null form is rejected immediately because both Id and DisplayName read from it.
            if (optionsForm == null)
            {
                throw new ArgumentNullException(nameof(optionsForm));
            }

            OptionsForm = optionsForm;
        }

        /// <summary>
        /// Получить панель с параметрами
        /// </summary>
        public IOptionsForm OptionsForm { get; private set; }

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => OptionsForm.Id;

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => string.Format(IoC.LanguageIsEnglish ? "Edit the '{0}' parameters" : "Редактирование параметров '{0}'", OptionsForm.DisplayName);

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            var shell = IoC.Shell;
            // The static selected form Id is set before the shared options window is created, so
            // it opens on this page.
            BRASAREX.OptionsForm.SelectedFormId = OptionsForm.Id;

            // A new options window is created on every run, owned by the shell's dialog owner.
            var form = new OptionsForm { Owner = shell.OwnerForDialogs };
            form.ShowDialog();

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}

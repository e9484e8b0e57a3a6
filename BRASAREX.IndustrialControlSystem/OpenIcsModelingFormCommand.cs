namespace BRASAREX.IndustrialControlSystem
{
    using BRASAREX.WelmeRen.Common;
    using System;

    /// <summary>
    /// Команда открытия формы моделирования ПСПУ.
    /// </summary>
    class OpenIcsModelingFormCommand : ShellCommandBase
    {
        /// <summary>
        /// IDшник данной команды.
        /// </summary>
        public static readonly Guid IdValue = new Guid("5a969068-8b96-4231-acdd-1de11d470699");

        /// <summary>
        /// Получает ID команды.
        /// </summary>
        public override Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        /// <summary>
        /// Получает имя команды.
        /// </summary>
        public override string DisplayName
        {
            get { return "Открытие формы моделирования САУП"; }
        }

        /// <summary>
        /// Получает имя категории команды.
        /// </summary>
        public override string CategoryName
        {
            get
            {
                return IoC.Language.Text(CommonUITextModule.VentilationId);
            }
        }

        /// <summary>
        /// Выполнение команды.
        /// </summary>
        public override void Execute(object args)
        {
            // The form is modal and owned by the shell window, so the shell is blocked until it
            // closes.
            var form = new IcsModelingForm { Owner = IoC.Shell.OwnerForDialogs };

            form.ShowDialog();

            // The base method runs only after the dialog has closed.
            base.Execute(args);
        }

        /// <summary>
        /// Данная команда не повторяется автоматически.
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            get { return false; }
        }
    }
}

namespace BRASAREX
{
    using System;
    using System.Linq;
    using System.Windows;
    using BRASAREX.WelmeRen.Common;
    using BRASAREX.EmergencyPlan;

    /// <summary>
    /// Возврат активации
    /// </summary>
    internal class WithdrawActivationCommand : ShellCommandBase
    {
        /// <summary>
        /// Значение идентификатора команды
        /// </summary>
        public static readonly Guid IdValue = new Guid("f90b306f-004e-42f3-a078-8d978caf7af9");

        /// <summary>
        /// Получить идентификатор команды
        /// </summary>
        public override Guid Id => IdValue;

        /// <summary>
        /// Получить отображаемое имя команды
        /// </summary>
        public override string DisplayName => IoC.LanguageIsEnglish ? "Withdraw the current client license" : "Вернуть клиентскую лицензию";

        /// <summary>
        /// Получить или задать признак того, что перед выполнением команды запрашивается подтверждение
        /// </summary>
        public bool SilentModeIsOn { get; set; } = true;

        /// <summary>
        /// Получить имя категории, к которой принадлежит команда
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.CommonId);

        /// <summary>
        /// Текст о предупреждении
        /// </summary>
        public const string WarningMessageRus = "После возврата клиентской лицензии все запущенные на компьютере копии АэроСети будут принудительно закрыты без сохранения схемы. " +
            "Продолжить и вернуть клиентскую лицензию?";

        /// <summary>
        /// Текст о предупреждении
        /// </summary>
        public const string WarningMessageEng = "After returning the client license all the running copies of RallaTec will be closed without the opportunty to save the unsaved schema changes. Do you agree to proceed and return the license?";

        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="args">Параметр</param>
        public override void Execute(object args)
        {
            // Despite the name, when this flag is true the user is asked for confirmation, and it
            // defaults to true.
            if (SilentModeIsOn)
            {
                // With no message box service there is no way to confirm, so the command quietly
                // does nothing rather than withdraw without asking.
                if (IoC.MessageBox == null)
                {
                    return;
                }

                // Only an explicit Yes continues; any other answer leaves the license in place.
                if (IoC.MessageBox.ShowAskMessage(IoC.LanguageIsEnglish ? WarningMessageEng : WarningMessageRus, false) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            else
            {
                // Without a prompt the withdrawal is allowed only when at most one running copy is
                // counted, because withdrawing closes all running copies without saving.
                var count = WithdrawActivationTask.RunningCopies().Count();
                if (count > 1)
                {
                    return;
                }
            }

            // Both branches reach this point only after confirmation or a single-copy check.
            var task = new WithdrawActivationTask();
            task.Withdraw();

            base.Execute(args);
        }

        /// <summary>
        /// Получить признак того, что при зажатии и удержании на клавише или клавишах в комбинации клавиш данной команды, команда может выполняться с небольшим интервалом автоматически
        /// </summary>
        public override bool CanBeAutoRepeated => false;
    }
}

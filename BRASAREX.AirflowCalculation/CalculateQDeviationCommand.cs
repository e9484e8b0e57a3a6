using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Shell command that opens the dialog for estimating flow deviations.
	/// </summary>
	internal class CalculateQDeviationCommand: ShellCommandBase
    {
	    /// <summary>
	    /// Уникальный ID команды.
	    /// </summary>
	    public static readonly Guid IdValue = new Guid("9a685e30-5ce9-4a88-af6d-f7d962124762");

	    /// <summary>
        /// Уникальный ID команды.
        /// </summary>
        public override Guid Id
        {
            get { return IdValue; }
        }

        /// <summary>
        /// Отображаемое имя команды.
        /// </summary>
        public override string DisplayName
        {
            get { return IoC.LanguageIsEnglish ? "Estimate the deviations of the air quantities" : "Расчет отклонений расходов"; }
        }

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName => IoC.Language.Text(CommonUITextModule.VentilationId);

        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        ///
        /// <param name="args">
        /// Экземпляр типа System.Object.
        /// </param>
        public override void Execute(object args)
        {
            // The dialog is modal. The base logic waits until it closes.
            var dlg = new DeviationCalculationForm {Owner = IoC.Shell.OwnerForDialogs};
            dlg.ShowDialog();

            // Runs only after the dialog has closed.
            base.Execute(args);
        }

        /// <summary>
        /// Доступ к назначаемым по умолчанию клавиатурным комбинациям.
        /// </summary>
        ///
        /// <returns>
        /// IEnumerable&lt;KeyboardShortcut&gt;
        /// </returns>
        public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Two-key chord: C followed by S.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.C,
                SecondKey = Key.S
            };

            // F11 is a single-key alternative for the same command.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.F11
            };

        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // The command opens a dialog, so it is never auto-repeated.
            get { return false; }
        }
    }
}

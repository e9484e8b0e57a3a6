using System;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Класс команды, выполняющей расчёт воздухораспределения.
	/// </summary>
	/// <inheritdoc />
	internal class CalculateAirCommand: ShellCommandBase
    {
	    /// <summary>
	    /// Уникальный ID команды.
	    /// </summary>
	    public static readonly Guid IdValue = new Guid("6aafcbda-408e-4735-9c3e-e5531460409c");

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
            get { return (IoC.LanguageIsEnglish ? "Calculate air quantities" : "Расчет стационарного воздухораспределения"); }
        }

        /// <summary>
        /// Имя категории команды.
        /// </summary>
        public override string CategoryName
        {
            get { return IoC.Language.Text(CommonUITextModule.VentilationId); }
        }

        /// <summary>
        /// Выполняет логику команды.
        /// </summary>
        ///
        /// <param name="args">
        /// Экземпляр типа System.Object.
        /// </param>
        public override void Execute(object args)
        {
            // The dialog is modal. Execution blocks here until it closes.
            var dlg = new AirflowCalculationForm {Owner = IoC.Shell.OwnerForDialogs};
            dlg.ShowDialog();

            // The base logic runs only after the dialog has closed.
            base.Execute(args);
        }

        /// <summary>
        /// Доступ к назначаемым по умолчанию клавиатурным комбинациям.
        /// </summary>
        ///
        /// <returns>
        /// IEnumerable&lt;KeyboardShortcut&gt;
        /// </returns>
        public override System.Collections.Generic.IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // F9 runs the simulation directly.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.F9
            };

            // Two-key chord: C followed by A.
            yield return new KeyboardShortcut
            {
                ShellCommandId = IdValue,
                FirstKey = Key.C,
                SecondKey = Key.A
            };
        }

        /// <summary>
        /// Получает или задает признак того что команда может быть повторена автоматически
        /// </summary>
        public override bool CanBeAutoRepeated
        {
            // Each run opens a dialog, so the command is excluded from automatic repetition.
            get { return false; }
        }
    }
}

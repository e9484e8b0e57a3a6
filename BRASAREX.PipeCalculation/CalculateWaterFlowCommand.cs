using System;
using System.Collections.Generic;
using System.Windows.Input;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Моделирует распределение воды в системе.
    /// </summary>
    internal sealed class CalculateWaterFlowCommand : ShellCommandBase
    {
        #region Public Methods

		/// <summary>
		/// Id is referenced by the keyboard shortcut below, so changing it breaks existing
		/// bindings.
		/// </summary>
		public static readonly Guid IdValue = new Guid("9599859a-e96e-405f-befc-6da386c296f0");
		public sealed override Guid Id { get { return IdValue; } }

		public sealed override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Simulate water flow" : "Моделировать течение воды"; }
		}

		public sealed override string CategoryName
        {
			get { return IoC.Language.Text(CommonUITextModule.PipesId); }
		}

		/// <summary>
		/// Выполнение команды.
		/// </summary>
		/// <param name="args"><see cref="ShellCommandEventArgs.Parameter" /></param>
		public sealed override void Execute(object args)
		{
            var dialog = new WaterFlowCalculationForm();
            dialog.Owner = IoC.Shell.OwnerForDialogs;

            // The dialog is modal, so base.Execute runs only after it closes, whatever result it
            // returns.
            dialog.ShowDialog();
            base.Execute(args);
		}

		/// <summary>
		/// Если <c>true</c> - после выполнения команда автоматически повторяется.
		/// Если <c>false</c> - для выполнения команды требуется нажатие пользователя.
		/// </summary>
		public sealed override bool CanBeAutoRepeated
		{
			get
			{
				// This command always needs a new user action; the dialog must not reopen by
				// itself.
				return false;
			}
		}


        /// <summary>
        /// Клавиатурные сокращения:
        /// C W - расчет распределения воды
        /// </summary>
        /// <returns>Возвращает коллекцию клавиатурных сокращений для команды.</returns>
        public sealed override IEnumerable<KeyboardShortcut> DefaultShortcuts()
        {
            // Chord shortcut: press C, then W.
            yield return new KeyboardShortcut
            {
                ShellCommandId = this.Id,
                FirstKey = Key.C,
                SecondKey = Key.W
            };
        }
        #endregion
    }
}

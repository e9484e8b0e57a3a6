using System;
using BRASAREX.WelmeRen.Common;
using IoC = BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Редактирует параметры расчета распределения воды в системе.
    /// </summary>
    internal sealed class EditWaterFlowCalculationParametersCommand : ShellCommandBase
    {
        #region Public Methods

		public static readonly Guid IdValue = new Guid("7e3059e9-30d5-4fba-b723-53bd2f76e764");
		public sealed override Guid Id { get { return IdValue; } }

		public sealed override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Edit the parameters of the waterflow simulation" : "Редактирование параметров расчета стационарного водораспределения"; }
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
            var dialog = new WaterFlowCalculationParamsForm();
            dialog.Owner = IoC.Shell.OwnerForDialogs;

            // The dialog is modal; base.Execute runs after it closes, whether or not the
            // parameters were changed.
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
				// Not auto-repeated, so the parameters dialog opens once per command.
				return false;
			}
		}

        #endregion
    }
}

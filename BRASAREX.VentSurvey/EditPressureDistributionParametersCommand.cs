/*
 * Shell command that opens the pressure distribution parameters dialog modally and then defers to
 * the base Execute. It cannot be auto-repeated and declares no shortcut of its own.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class EditPressureDistributionParametersCommand : ShellCommandBase
	{
		#region Constructors and Destructors
		public static readonly Guid IdValue = new Guid("0db5d56c-05b7-4527-b4d7-2c631353a86d");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Edit the pressure distribution algorithm's parameters" : "Редактирование параметров расчета распределения давления";
		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void Execute(object args)
		{
			// The modal result is discarded, and base.Execute follows once the window closes.
			new PressureDistributionParamsForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
			base.Execute(args);
		}
		#endregion
	}
}

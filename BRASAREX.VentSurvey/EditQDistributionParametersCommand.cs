/*
 * Shell command that opens the airflow distribution parameters dialog modally and then defers to
 * the base Execute. It cannot be auto-repeated and declares no shortcut of its own.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class EditQDistributionParametersCommand : ShellCommandBase
	{
		#region Constructors and Destructors
		public static readonly Guid IdValue = new Guid("9430e953-a514-4829-becb-ca6793073afc");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Edit the airflow distribution algorithm's parameters" : "Редактирование параметров расчета распределения расходов";
		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void Execute(object args)
		{
			// The dialog's result is not inspected, and base.Execute runs after the window closes.
			new QDistributionParamsForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();
			base.Execute(args);
		}
		#endregion
	}
}

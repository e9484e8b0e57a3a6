/*
 * Shell command that opens the stationary gas distribution calculation as a modal dialog owned by
 * the shell's dialog owner window. Once the dialog closes, it runs the base command handling. A
 * boolean argument decides whether the dialog shows filling.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	using static IoC;

	internal class CalculateGasEmissionCommand : ShellCommandBase
	{

		public static readonly Guid IdValue = new Guid("2a3dfb6c-41b7-4951-a489-4bc5f9c2aa76");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string DisplayName
		{
			get { return !LanguageIsEnglish ? "Расчет стационарного газораспределения" :
				"Stationary gas distribution calculation"; }
		}

		public override string CategoryName
		{
			get { return Language.Text(CommonUITextModule.EmergencyPlanId); }
		}

		public override bool CanExecute(object args)
		{
			return true;
		}

		public override void Execute(object args)
		{
			// Any non-boolean argument, including null, falls back to true, so filling is hidden
			// only when a caller passes false explicitly.
			var withFilling = (args is bool) ? (bool)args : true;

			var form = new GasEmissionCalculationForm();
			form.Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs;
			form.ShowFilling = withFilling;
			form.ShowDialog();
			base.Execute(args);
		}

		public override bool CanBeAutoRepeated
		{

			get
			{
				return false;
			}
		}

		/// <summary>
		/// Supplies one two-key default shortcut, C then G, tied to this command's Id.
		/// </summary>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut
			{
				ShellCommandId = IdValue,
				FirstKey = System.Windows.Input.Key.C,
				SecondKey = System.Windows.Input.Key.G
			};
		}
	}
}

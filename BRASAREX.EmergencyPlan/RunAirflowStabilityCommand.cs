/*
 * Shell command that opens the airflow stability calculation as a modal dialog owned by the
 * shell's dialog owner window. Base command handling runs after the dialog closes, however it was
 * closed. The command is always executable, never auto-repeated, and has a default shortcut.
 */
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;

namespace BRASAREX.EmergencyPlan
{
	using static IoC;


	internal class RunAirflowStabilityCommand : ShellCommandBase
	{

		public static readonly Guid IdValue = new Guid("cdb78c58-f0b5-4e02-81b1-548a323a979c");

		public override Guid Id
		{
			get { return IdValue; }
		}

		public override string DisplayName
		{
			get { return !LanguageIsEnglish ? "Расчет устойчивости" : "Airflow stability"; }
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
			var form = new AirflowStabilityForm();
			form.Owner = BRASAREX.WelmeRen.Common.IoC.Shell.OwnerForDialogs;
			// The dialog result is ignored, so base.Execute runs after both confirm and cancel.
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
		/// Default shortcut C then F; it shares the first key C with the gas distribution command,
		/// which uses G as its second key.
		/// </summary>
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut
			{
				ShellCommandId = IdValue,
				FirstKey = System.Windows.Input.Key.C,
				SecondKey = System.Windows.Input.Key.F
			};
		}

	}
}

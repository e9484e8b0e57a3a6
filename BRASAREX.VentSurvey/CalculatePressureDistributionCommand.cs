/*
 * Shell command that opens the pressure distribution dialog and, once the user confirms it, counts
 * airways whose pressure drop disagrees with their airflow direction. It reports that count in a
 * message. The check reads the visible-airways-only option from the shared pressure distribution
 * properties, and the chord C then P triggers the command by default.
 */
using System;
using System.Collections.Generic;

using BRASAREX.AirflowProperties;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class CalculatePressureDistributionCommand : ShellCommandBase
	{
		#region Constructors and Destructors
		public static readonly Guid IdValue = new Guid("850841a1-cca9-4c52-8dbd-7e228998d45b");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Distribute air pressures" : "Расчет распределения давления";
		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void   Execute(object args)
		{
			// ShowDialog returns a nullable bool, so only an explicit true runs the check.
			// Cancelling or closing the dialog skips it.
			var result = new PressureDistributionCalcForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();

			if (result == true)
			{
				var wrongPressureDeltasCount = new SearchRibsWithWrongPressureDeltasTask
				{
					UseVisibleRibsOnly = PressureDistributionProperties.Default.UseVisibleRibsOnly,
				}.Search();

				// A count of zero shows no message; any positive count is inserted into the
				// localized text.
				if (wrongPressureDeltasCount > 0)
				{
					var content = IoC.LanguageIsEnglish
						? "There are {0} airways which pressure drops don't correspond to airflow directions."
						: "У {0} выработок не удалось увязать перепад давления с направлением расхода.";

					IoC.MessageBox.ShowMessage(string.Format(content, wrongPressureDeltasCount));
				}
			}

			// Runs whether or not the dialog was confirmed.
			base.Execute(args);
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return	new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.C, SecondKey = Key.P };
		}

		#endregion
	}
}

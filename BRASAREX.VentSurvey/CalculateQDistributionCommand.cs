/*
 * Shell command that opens the air quantity distribution dialog modally and then calls the base
 * command's Execute. It is bound by default both to F12 and to the chord C then D.
 */
using System;
using System.Collections.Generic;

using System.Windows.Input;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class CalculateQDistributionCommand : ShellCommandBase
	{
		#region Constructors and Destructors
		public static readonly Guid IdValue = new Guid("a909a589-5dbd-4eee-b589-e3250ae313a9");


		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Distrubute air quantities" : "Расчет распределения расходов";
		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void   Execute(object args)
		{
			// The dialog result is ignored here, unlike in the pressure distribution command.
			// base.Execute runs after the dialog closes either way.
			new QDistributionCalcForm { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();

			base.Execute(args);
		}

		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.F12 };
			yield return new KeyboardShortcut {ShellCommandId = IdValue, FirstKey = Key.C, SecondKey = Key.D };
		}
		
		#endregion
	}
}

/*
 * Shell command that runs the design-resistance selection task across the scene, refreshes the
 * scene and shows a completion message in the current language. Its default shortcut is the chord
 * C then R.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class SetProjectResistancesCommand : ShellCommandBase
	{
		#region Constructors and Destructors

		public static readonly Guid IdValue = new Guid("50f03b02-9302-4018-a334-c1f02a262fa2");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Select airways' resistances" : "Подбор проектных аэродинамических сопротивлений";

		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void Execute(object args)
		{
			// Run is called synchronously. The refresh and the message follow only if it returns
			// without throwing.
			new SettingProjectResistancesTask().Run();

			IoC.Scene.Refresh();

			// The text is fixed and does not depend on what the task changed.
			var content = IoC.LanguageIsEnglish ? "The aerodynamic resistance of stoppings and regulators was successfully picked up." : "Подбор аэродинамических сопротивлений вентсооружений успешно завершен.";
			IoC.MessageBox.ShowMessage(content);

			base.Execute(args);
		}
		public override IEnumerable<KeyboardShortcut> DefaultShortcuts()
		{
			yield return	new KeyboardShortcut { ShellCommandId = IdValue, FirstKey = Key.C, SecondKey = Key.R };
		}
		
		#endregion
	}
}

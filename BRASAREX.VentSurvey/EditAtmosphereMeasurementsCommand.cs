/*
 * Shell command that opens the atmosphere pressure measurements editor modally, owned by the
 * shell's dialog owner, and then calls the base Execute. It declares no shortcut of its own and
 * cannot be auto-repeated.
 */
using System;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey
{
	internal class EditAtmosphereMeasurementsCommand : ShellCommandBase
	{
		#region Constructors and Destructors
		public static readonly Guid IdValue = new Guid("b34562c7-27df-415d-a52c-ead445b9fa91");

		#endregion

		#region Overrides of SceneCommandBase
		public override Guid Id => IdValue;

		/// <inheritdoc />
		public override string DisplayName => IoC.LanguageIsEnglish ? "Edit atmosphere pressure measurements" : "Редактирование замеров атмосферного давления";
		/// <inheritdoc />
		public override string CategoryName  => IoC.Language.Text(CommonUITextModule.VentilationId);

		public override bool   CanBeAutoRepeated => false;
		public override void Execute(object args)
		{
			// ShowDialog blocks until the editor closes, so base.Execute runs only afterward. The
			// dialog result is not checked.
			new AtmosphereMeasurements { Owner = IoC.Shell.OwnerForDialogs }.ShowDialog();

			base.Execute(args);
		}
		#endregion
	}
}

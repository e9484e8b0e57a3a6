/*
 * Copies results from the current heat model at the selected time into the scheme. It asks for
 * confirmation through a parameters dialog, then runs SaveFromModelCommand. After that it raises
 * the clear-smoke shell event, redraws the scene and shows a notification. Nothing happens without
 * a current model and time, or if the dialog is cancelled.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SaveResultsToSchemeShellCommand : ShellCommandBase
	{
		#region Members

		public static readonly Guid IdValue = new Guid("8140b2ed-1553-45ca-a271-d91d4b5bec5a");

		/// <summary>
		/// Raised after the save so that listeners clear smoke display from the scheme.
		/// </summary>
		public static readonly Guid ClearSmokeFromSchemeEventId = new Guid("b745f6fc-bb62-4b34-a21c-a97aff44686c");

		#endregion

		#region ShellCommandBase Members

		public override Guid Id => IdValue;

		public override string DisplayName => IoC.LanguageIsEnglish ? "Edit parameters and save results to scheme" : "Редактирование параметров и сохранение результатов в схему";

		public override string CategoryName => IoC.Language.Text(CommonUITextModule.HeatId);

		public override bool CanExecute(object args)
		{
			// The command is offered only while the heat view mode is enabled in the scene.
			return IoC.Scene.HasDisplayModeEnabled(HeatModelViewMode.ModeId);
		}

		public override void Execute(object args)
		{
			// Saving needs both a model and a chosen time point, since the time is passed to
			// SaveFromModelCommand.
			if (HeatModelResults.CurrentHeatModel == null || !HeatModelResults.CurrentTime.HasValue)
			{
				return;
			}

			var dialog = new SavingResultsToModelParamsForm { Owner = IoC.Shell.OwnerForDialogs };
			// Only an explicit confirmation (true) proceeds; closing or cancelling leaves the
			// scheme unchanged.
			if (dialog.ShowDialog() != true)
			{
				return;
			}

			var command = new SaveFromModelCommand(HeatModelResults.CurrentHeatModel, HeatModelResults.CurrentTime.Value);
			// The result of Execute is handed to Register.
			command.Execute().Register();
			IoC.Shell?.RaiseShellEvent(ClearSmokeFromSchemeEventId);
			IoC.Scene.Refresh();

			var notificationStr = IoC.LanguageIsEnglish ? "Saving results to scheme" : "Сохранение результатов в схему";
			var textStr = IoC.LanguageIsEnglish ? "The selected parameters are saved to scheme." : "Выбранные параметры сохранены в схему из модели.";
			IoC.Notification.Notify(notificationStr, textStr);
		}
		#endregion
	}
}

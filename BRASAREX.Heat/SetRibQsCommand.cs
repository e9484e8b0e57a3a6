/*
 * Command that runs SetRibTSurveyQsTask to store the current air quantities as the measured ones
 * for the temperature survey, then reports success if a notification service is available.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class SetRibQsCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid( "7f20a2d3-4650-465d-a1b1-abc50a3da82c" );

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Save the current air quantities as the measured ones (temperature survey)" : "Сохранение текущих фактических расходов у выработок (теплофизика)"; }
		}

		public override string CategoryName => IoC.Language.Text( CommonUITextModule.HeatId );

		public override void Execute( object args )
		{
			var task = new SetRibTSurveyQsTask();
			task.Run();

			// With TryGet, a missing service only skips the message. The task has already run at
			// this point, and its work is kept either way.
			var notificationService = IoC.Default.TryGet<INotificationService>();
			if ( notificationService != null )
			{
				notificationService.Notify
				(
					IoC.LanguageIsEnglish ? "Setting the actual air quantities" : "Задание фактических расходов",
					IoC.LanguageIsEnglish ? "The actual air quantities were successfully set." : "Фактические расходы у выработок заданы успешно"
				);
			}

			base.Execute( args );
		}

		public override bool CanBeAutoRepeated => false;
	}
}

/*
 * Command that runs SetRockTemperaturesTask to assign virgin rock temperatures, refreshes the
 * scene so the new values are drawn, and then posts a success notification.
 */
using System;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirflowProperties;

namespace BRASAREX.Heat
{
	internal class SetRockTemperaturesCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid( "cced7f5c-028c-4826-bb0f-7abccf1124ce" );

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Set the virgin rock temperatures" : "Задание температуры нетронутой породы"; }
		}

		public override string CategoryName => IoC.Language.Text( CommonUITextModule.HeatId );

		public override void Execute( object args )
		{
			var task = new SetRockTemperaturesTask();
			task.Run();

			// Refresh comes after Run returns and before the notification, so the message is
			// posted once the scene already shows the results.
			IoC.Scene.Refresh();

			IoC.Default.Get<INotificationService>().Notify
			(
				IoC.LanguageIsEnglish ? "Setting the temperature of rock" : "Задание температуры породы",
				IoC.LanguageIsEnglish ? "The temperature of virgin rock was successfully set." : "Температура нетронутой породы задана успешно"
			);

			base.Execute( args );
		}

		public override bool CanBeAutoRepeated => false;
	}
}

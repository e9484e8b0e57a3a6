/*
 * Command that distributes air temperatures to airway end nodes inside a time-consuming operation
 * on the UI thread, then refreshes the scene and posts a success notification.
 */
using System;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
	internal class DistributeAirTCommand : ShellCommandBase
	{
		public static readonly Guid IdValue = new Guid( "9aa577be-8ea1-4e36-b98e-488875013449" );

		public override Guid Id => IdValue;

		public override string DisplayName
		{
			get { return IoC.LanguageIsEnglish ? "Distribute end nodes' air temperatures" : "Распределение температуры воздуха в узлах выработок"; }
		}

		public override string CategoryName => IoC.Language.Text( CommonUITextModule.HeatId );

		public override void Execute( object args )
		{
			var op = new TimeConsumingProcess
				{
					OperationName = IoC.LanguageIsEnglish ? "Distributing air temperatures" : "Распределение температуры"
				};
			// The task and the scene refresh run in the same delegate, so the scene is redrawn
			// only after Distribute has returned.
			op.ExecuteOnUIThread( () =>
				{
					var task = new DistributeNodeTemperatureTask();
					task.Distribute();
					IoC.Scene.Refresh();
				}, IoC.Shell.OwnerForDialogs );

			// Runs after ExecuteOnUIThread returns. The service is resolved with Get here, whereas
			// SetRibQsCommand uses TryGet and skips the message when no service is bound.
			IoC.Default.Get<INotificationService>().Notify
			(
				IoC.LanguageIsEnglish ? "Distribution of air temperature" : "Распределение температуры воздуха",
				IoC.LanguageIsEnglish ? "The air temperature in airways' end node was successfully distributed." : "Температура воздуха в узлах выработок распределена успешно"
			);

			base.Execute( args );
		}

		public override bool CanBeAutoRepeated => false;
	}
}

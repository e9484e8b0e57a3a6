/*
 * Runs one airflow calculation in a modal progress window and, on success, applies the follow-up
 * tasks and scene display modes. The constructor wires up the Closed handler and starts Calculate
 * at once. Calculate creates the task, raises the started event and starts a background loop that
 * posts elapsed time, iteration count and current error to the UI every second. _updateThread acts
 * as both the loop's identity and its stop flag. The task's result callback either finishes and
 * closes the window or switches it into a failure view.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.AirflowCalculation
{
	internal partial class AirflowCalculationForm
	{
		#region Public events

		/// <summary>
		/// Shell event ids raised at each stage; both cancel routes raise
		/// CalculationCancelledEventId.
		/// </summary>
		public static readonly Guid CalculationStartedEventId = new Guid("8f812b5a-cff0-4433-bd28-0e152d712cd2");
		public static readonly Guid CalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");
		public static readonly Guid CalculateGasEmissionEventId = new Guid("7f710ab7-9744-4f2b-bcce-839f15938443");
		public static readonly Guid ClearSmokeFromSchemeEventId = new Guid("b745f6fc-bb62-4b34-a21c-a97aff44686c");
		public static readonly Guid DisplaySmokeEventId = new Guid("72457e9e-466c-47b4-b250-1c6ed5ad8764");
		public static readonly Guid CalculationCancelledEventId = new Guid("1637b8ea-6a52-4577-a7db-1327d352ebb1");

		/// <summary>
		/// Sent in a ShowGradientPanelMessage once the Q colour mode is enabled.
		/// </summary>
		public static readonly Guid AirQGradientPanelId = new Guid("fea4cc6b-82d9-4e6a-baf2-9df432834976");

		#endregion

		#region Private Static

		private static readonly Guid DisplayAirflowDirectionsModeId = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");
		private static readonly Guid DisplayRibQColorModeId = new Guid("a6820b1b-ecaf-4e32-879a-59d01300dc96");

		/// <summary>
		/// Compared with the shell's current panel id to skip switching colour modes while that
		/// panel is open.
		/// </summary>
		private readonly Guid MineSectionLeftPanelId = new Guid("fc47fe87-563c-4fcf-909f-9ac9e51f4096");
		public static readonly Guid RibExclusiveTokenId = new Guid("117e56ee-d26f-4436-9cf5-45d852a12b87");

		/// <summary>
		/// If the display mode currently enabled under RibExclusiveTokenId is one of these,
		/// DisplayRibQColorMode keeps it rather than enabling the Q colour mode.
		/// </summary>
		private readonly List<Guid> _ribsModesList = new List<Guid>
													 {
													 	new Guid("2fbde939-c6ce-4cb2-930f-6d6bded8dcda"),
														 new Guid("4fd51585-4246-46d0-9976-d7f23d1da901"),
														 new Guid("9bc07847-4086-46f3-a181-1a464b4b02d7"),
														new Guid("2b9c9264-d9e1-4b16-8b27-832f0e7c6874"),
														 new Guid("bf111da6-ce78-40db-a8c1-12bea2c6de8a"),
														 new Guid("6ccaec3a-9809-4392-8e0f-b0c08b9c181b"),
														 new Guid("63605a64-b646-41ba-afde-bbe0d782f5a3"),
													 };

		#endregion

		#region Private Fields

		/// <summary>
		/// Created anew by each Calculate; read by the update loop and by both cancel paths.
		/// </summary>
		private AirflowCalculationTask _task;
		/// <summary>
		/// Set to the running update thread and cleared by StopUpdating; the loop exits as soon as
		/// it no longer matches.
		/// </summary>
		private Thread _updateThread;
		private DateTime _calculationStartTime;

		#endregion

		#region Construction

		public AirflowCalculationForm()
		{
			InitializeComponent();
			// Closing by the title bar while the calculation runs cancels it as the cancel button does.
			Closed += (sender, e) =>
			{
				// StopUpdating always runs before Close on both the success path and the cancel
				// button, so this returns early there. Only a close from the title bar during a
				// running calculation reaches the cancel below.
				if (_updateThread == null)
					return;
				_task.CancelCalculation();
				StopUpdating();
				IoC.Shell.RaiseShellEvent(CalculationCancelledEventId);
			};

			Calculate();
		}

		/// <summary>
		/// Enables the Q colour mode only when none of the three checks applies: automatic
		/// inclusion is on and the mine section panel is shown, a listed rib mode is already
		/// active, or automatic inclusion is on and a milestone is current.
		/// </summary>
		private void DisplayRibQColorMode()
		{
			if (IndicatorOptions.Default.AutomaticInclusionCalculations && IoC.Shell.PanelContainer.CurrentPanelId == MineSectionLeftPanelId)
				return;

			var ribExclusiveToken = IoC.Scene.GetEnabledDisplayModeByExclusiveToken(RibExclusiveTokenId);

			if (_ribsModesList.Contains(ribExclusiveToken))
				return;

			if (IndicatorOptions.Default.AutomaticInclusionCalculations && IoC.Scene.CurrentMilestone != null)
				return;

			IoC.Scene.EnableDisplayMode(DisplayRibQColorModeId);

			IoC.MessageMediator.Send(new ShowGradientPanelMessage(AirQGradientPanelId));
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Выполняет моделирование проветривания
		/// </summary>
		private void Calculate()
		{
			var shell = IoC.Shell;
			_task = new AirflowCalculationTask();
			// Raised before the update loop starts, so listeners see the start before any progress
			// text changes.
			shell.RaiseShellEvent(CalculationStartedEventId);

			StartUpdating();

			// The first callback receives the outcome. The second is asked when the iteration
			// limit is exceeded: Yes returns the configured maximum iteration count and No returns
			// null.
			_task.Run(result =>
			          {
			          	if (result)
			          	{
			          		new CalculateRibEndNodeModelPressuresTask<AiredRib, AiredNode>
			          		{
			          			// Inverts the calculate-air-weights setting.
			          			UseAirWeights = !AirflowCalculationProperties.Default.CalculateAirWeights,
			          		}
			          		.Run();

			          		if (AirflowCalculationProperties.Default.SetDirectionRibsOnExpenses)
			          			new SetRibDirectionsTask().Run();

			          		// Stopping updates before Close keeps the Closed handler from
			          		// cancelling the finished task and raising the cancelled event.
			          		StopUpdating();
			          		Close();
			          		shell.RaiseShellEvent(CalculationCompletedEventId);
			          		IoC.Scene.EnableDisplayMode(DisplayAirflowDirectionsModeId);
				          DisplayRibQColorMode();
				          if (AirflowCalculationProperties.Default.CalculateGasEmission)
				          	shell.RaiseShellEvent(CalculateGasEmissionEventId);
				          if (AirflowCalculationProperties.Default.CheckingRecirculation)
					          new FindRecirculationShellCommand().Execute(null);
			          		// Smoke is cleared before it is displayed again, so the display is
			          		// rebuilt from the new airflow.
			          		shell.RaiseShellEvent(ClearSmokeFromSchemeEventId);
			          		shell.RaiseShellEvent(DisplaySmokeEventId);

						  // Refreshes the scene once after all mode changes, gas and recirculation
						  // steps.
						  IoC.Scene.Refresh();
			          	}
			          	else
			          	{
			          		StopUpdating();

			          		// The window stays open in failure mode: progress, title and status
			          		// are hidden and the failure text is shown.
			          		_pbMain.Visibility = Visibility.Collapsed;
			          		_tTitle.Visibility = Visibility.Collapsed;
			          		_bInfo.Visibility = Visibility.Collapsed;
			          		_tCalculationFailed.Visibility = Visibility.Visible;

			          		// The error text is shown only when the task supplied one; otherwise
			          		// only the generic failure label appears.
			          		if (!string.IsNullOrEmpty(_task.ErrorMessage))
			          		{
			          			_tErrorMessage.Visibility = Visibility.Visible;
			          			_tErrorMessage.Text = _task.ErrorMessage;
			          		}

			          		// The cancel button is relabelled Close, but clicking it still runs
			          		// BtCancelClick.
			          		_btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
			          	}
			          },
			          () =>
			          {
			          	var caption = IoC.LanguageIsEnglish ? "RallaTec" : "АэроСеть";
						if (MessageBox.Show(IoC.LanguageIsEnglish ? "The current number of iterations exceeds the maximum. Continue to calculate?"
						: "Максимальное число итераций было превышено. Следует ли продолжать вычисления?",
						caption, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
						return AirflowCalculationProperties.Default.MaxIterationCount;
						else
						return null;
			          }, null);
		}

		/// <summary>
		/// Запускает обновление информации формы
		/// </summary>
		private void StartUpdating()
		{
			// The start time is the base for the elapsed seconds shown by UpdateStatus.
			_calculationStartTime = DateTime.Now;
			_updateThread = new Thread(UpdateStatus);
			_updateThread.Start();
		}

		/// <summary>
		/// Обновляет информацию в форме
		/// </summary>
		private void UpdateStatus()
		{
			// Runs until StopUpdating or a newer update thread replaces it; each pass posts a
			// refresh to the UI thread once per second.
			while (_updateThread == Thread.CurrentThread)
			{
				// BeginInvoke queues the update onto the UI thread without waiting, so this loop
				// never blocks on the window.
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				                                                      {
				                                                      	// The cast truncates: a start 12.7 seconds ago shows
				                                                      	// as 12 followed by the seconds unit text.
				                                                      	_tElapsedTime.Text = string.Format("{0} {1}",
				                                                      		(int)(DateTime.Now - _calculationStartTime).TotalSeconds,
				                                                      		IoC.Language.Text(CommonUITextModule.SecondUnitId));
				                                                      	_tIterationCount.Text = string.Format("{0}", _task.ActualIterationCount);
				                                                      	_tResultError.Text = AirUIHelpers.ConvertResultErrorToString(_task.ResultError);
				                                                      }));

				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Останавливает обновление информации формы
		/// </summary>
		private void StopUpdating()
		{
			// The update loop ends once it is no longer the current update thread.
			_updateThread = null;
		}

		#endregion

		#region Event Handlers

		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			// Cancels the task and stops updates before Close, so the Closed handler sees no
			// update thread and does not cancel a second time.
			_task.CancelCalculation();
			StopUpdating();
			Close();
			IoC.Shell.RaiseShellEvent(CalculationCancelledEventId);
		}

		#endregion
	}
}

/*
 * Runs an airflow calculation followed by a Q-deviation calculation in one progress window.
 * Calculate starts the airflow task. On success it sets rib directions, then creates and runs the
 * deviation task, and that task's success computes node pressures, closes the window and enables
 * display modes. A failure at either stage keeps the window open with the error shown. Each stage
 * starts its own status thread in _updateThread; replacing or clearing that field ends the
 * previous loop, since each loop runs only while it is the current thread.
 */
using System;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System.Threading;
using BRASAREX.WelmeRen.Common.MessageService;

namespace BRASAREX.AirflowCalculation
{
	/// <summary>
	/// Класс формы, отображающей состояние процесса расчета
	/// </summary>
	internal partial class DeviationCalculationForm
	{
		#region Public events

		public static readonly Guid DeviationCalculationStartedEventId = new Guid("3b43be60-0781-4286-b58c-d2d66eeab866");

		public static readonly Guid DeviationCalculationCompletedEventId = new Guid("2160a3b6-2665-4245-be0a-55ff5ff73dba");

		/// <summary>
		/// These two ids have the same values as AirflowCalculationForm's started and completed
		/// events, so handlers of those events also run for this form's airflow stage.
		/// </summary>
		public static readonly Guid AirflowCalculationStartedEventId = new Guid("8f812b5a-cff0-4433-bd28-0e152d712cd2");

		public static readonly Guid AirflowCalculationCompletedEventId = new Guid("e7d8cba6-0c08-46bd-9df1-22c23b891d35");

		public static readonly Guid GuaranteedQGradientPanelId = new Guid("c794bf73-0c24-4011-afcf-9538d585658f");

		#endregion

		#region Private Static

		private static readonly Guid DisplayAirflowDirectionsModeId = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");
		/// <summary>
		/// Also listed in AirflowCalculationForm's _ribsModesList.
		/// </summary>
		private static readonly Guid DisplayRibGuaranteedQColorModeId = new Guid("63605a64-b646-41ba-afde-bbe0d782f5a3");
		private readonly Guid MineSectionLeftPanelId = new Guid("fc47fe87-563c-4fcf-909f-9ac9e51f4096");

		#endregion

		#region Private Fields

		private Thread _updateThread;
		private DateTime _calculationStartTime;
		/// <summary>
		/// Null until the airflow stage succeeds, hence the null-conditional cancel calls.
		/// </summary>
		private QDeviationCalculationTask _deviationTask;
		private AirflowCalculationTask _airflowTask;

		#endregion

		#region Construction

		public DeviationCalculationForm()
		{
			InitializeComponent();
			// Closing by the title bar while the calculation runs cancels it as the cancel button does.
			Closed += (sender, e) =>
			{
				// StopUpdating runs before Close on success and on the cancel button, so only a
				// title-bar close during a running stage cancels here. Unlike
				// AirflowCalculationForm, no cancelled event is raised.
				if (_updateThread == null)
					return;
				_airflowTask?.CancelCalculation();
				_deviationTask?.CancelCalculation();
				StopUpdating();
			};

			Calculate();
		}

		/// <summary>
		/// Only the mine section panel check applies here; there is no check of existing rib modes
		/// or milestones before switching.
		/// </summary>
		private void DisplayRibGuaranteedQColorMode()
		{
			if (IndicatorOptions.Default.AutomaticInclusionCalculations && IoC.Shell.PanelContainer.CurrentPanelId == MineSectionLeftPanelId)
				return;

			IoC.Scene.EnableDisplayMode(DisplayRibGuaranteedQColorModeId);
			IoC.MessageMediator.Send(new ShowGradientPanelMessage(GuaranteedQGradientPanelId));
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Выполняет моделирование проветривания
		/// </summary>
		private void Calculate()
		{
			// The task is assigned before the update thread starts because UpdateAirflowStatus
			// reads _airflowTask on every pass.
			_airflowTask = new AirflowCalculationTask();
			StartAirflowCalculation();

			_airflowTask.Run(result =>
							 {
								 if (result)
								 {
									 // The order matters: the airflow update loop stops, rib
									 // directions are set, and only then does the deviation stage
									 // start.
									 FinishAirflowCalculation();
									 SetRibDirectionsCalculation();

									 // Assigned before StartDeviationCalculation, whose update
									 // loop reads _deviationTask at once.
									 _deviationTask = new QDeviationCalculationTask();
									 StartDeviationCalculation();

									 // On failure, the error text comes from the task's
									 // calculation method rather than from the task itself.
									 _deviationTask.Run(success =>
													   {
														   if (success)
															   FinishCalculation();
														   else
															   FinishCalculationWithError(_deviationTask.CalculationMethod.ErrorMessage);
													   });
								 }
								 else
								 {
									 FinishCalculationWithError(_airflowTask.ErrorMessage);
								 }
							 });
		}

		private void StartAirflowCalculation()
		{
			IoC.Shell.RaiseShellEvent(AirflowCalculationStartedEventId);
			_tCurrentStepName.Text = IoC.Language.Text(DeviationCalculationFormText.AirflowCalculationId);
			_calculationStartTime = DateTime.Now;
			_updateThread = new Thread(UpdateAirflowStatus);
			_updateThread.Start();
		}

		private void FinishAirflowCalculation()
		{
			IoC.Shell.RaiseShellEvent(AirflowCalculationCompletedEventId);
			// Hides the airflow-only status and current-error fields; StartDeviationCalculation
			// shows the status block again.
			_bStatusInformation.Visibility = Visibility.Collapsed;
			_tResultErrorLabel.Visibility = Visibility.Hidden;
			_tResultError.Visibility = Visibility.Hidden;
			StopUpdating();
		}

		private void SetRibDirectionsCalculation()
		{
			_tCurrentStepName.Text = IoC.Language.Text(DeviationCalculationFormText.SetRibDirectionsId);
			new SetRibDirectionsTask().Run();
		}

		private void StartDeviationCalculation()
		{
			IoC.Shell.RaiseShellEvent(DeviationCalculationStartedEventId);
			_tGlobalIterationCountLabel.Visibility = Visibility.Visible;
			_tGlobalIterationCount.Visibility = Visibility.Visible;
			_bStatusInformation.Visibility = Visibility.Visible;
			_tCurrentStepName.Text = IoC.Language.Text(DeviationCalculationFormText.DeviationCalculationId);
			_calculationStartTime = DateTime.Now;
			// Replacing _updateThread stops any earlier loop, since that loop no longer matches
			// the field.
			_updateThread = new Thread(UpdateDeviationStatus);
			_updateThread.Start();
			// The bar becomes determinate so that UpdateDeviationStatus can set its value to the
			// global iteration index.
			_pbMain.IsIndeterminate = false;
		}

		private void FinishCalculation()
		{
			// Runs with default settings, unlike AirflowCalculationForm, which sets UseAirWeights.
			new CalculateRibEndNodeModelPressuresTask<AiredRib, AiredNode>().Run();
			// Stopping updates before Close makes the Closed handler return early, so the finished
			// tasks are not cancelled.
			StopUpdating();
			Close();
			IoC.Shell.RaiseShellEvent(DeviationCalculationCompletedEventId);
			IoC.Scene.EnableDisplayMode(DisplayAirflowDirectionsModeId);
			DisplayRibGuaranteedQColorMode();
			IoC.Scene.Refresh();
		}

		/// <summary>
		/// Shared by both stages. The window stays open and the button is relabelled Close;
		/// clicking it runs BtCancelClick.
		/// </summary>
		private void FinishCalculationWithError(string errorMessage)
		{
			StopUpdating();
			_pbMain.Visibility = Visibility.Collapsed;
			_tCalculationFailed.Visibility = Visibility.Visible;

			if (!string.IsNullOrEmpty(errorMessage))
			{
				_tErrorMessage.Visibility = Visibility.Visible;
				_tErrorMessage.Text = errorMessage;
			}

			_btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
		}

		private void UpdateDeviationStatus()
		{
			while (_updateThread == Thread.CurrentThread)
			{
				Application.Current.Dispatcher
					.BeginInvoke(new Action(() =>
											{
												// Elapsed seconds are truncated and counted from the
												// start of the deviation stage, since
												// StartDeviationCalculation resets the start time.
												_tElapsedTime.Text = string.Format("{0} {1}",
													(int)(DateTime.Now - _calculationStartTime).TotalSeconds,
													IoC.Language.Text(CommonUITextModule.SecondUnitId));
												_tIterationCount.Text = string.Format("{0}", _deviationTask.ActualIterationCount);
												// For a GlobalIterationIndex of 3, both the global
												// count text and the bar value become 3.
												_tGlobalIterationCount.Text = $@"{_deviationTask.GlobalIterationIndex}";
												_pbMain.Value = _deviationTask.GlobalIterationIndex;
											}));

				Thread.Sleep(1000);
			}
		}

		private void UpdateAirflowStatus()
		{
			while (_updateThread == Thread.CurrentThread)
			{
				Application.Current.Dispatcher
					.BeginInvoke(new Action(() =>
											{
												_tElapsedTime.Text = string.Format("{0} {1}",
													(int)(DateTime.Now - _calculationStartTime).TotalSeconds,
													IoC.Language.Text(CommonUITextModule.SecondUnitId));
												_tIterationCount.Text = string.Format("{0}", _airflowTask.ActualIterationCount);
												_tResultError.Text = AirUIHelpers.ConvertResultErrorToString(_airflowTask.ResultError);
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

		/// <summary>
		/// Either task may still be null, depending on how far the calculation got; no cancelled
		/// shell event is raised from this form.
		/// </summary>
		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			_airflowTask?.CancelCalculation();
			_deviationTask?.CancelCalculation();
			StopUpdating();
			Close();
		}

		#endregion
	}
}

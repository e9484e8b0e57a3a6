/*
 * Shows a progress window for a fire airflow stability calculation that starts as soon as the
 * window is constructed. Calculate creates the task, starts a background thread that pushes the
 * elapsed seconds to the window once a second through the dispatcher, and gives Run a callback. On
 * success the callback closes the window and refreshes the scene; on failure it switches the
 * window to its error view. When automatic inclusion is on, scene indicators are switched off for
 * the run and back on after success, failure or cancel, and every exit path ends the status thread
 * through StopUpdating.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRASAREX.EmergencyPlan
{
	internal partial class AirflowStabilityForm : Window
	{
		/// <summary>
		/// Key passed to both the turn-off and turn-on indicator calls, so the two must stay in
		/// step.
		/// </summary>
		private const string IndicatorsField = "Indicators";
		
		private static readonly Guid DisplayRibGuaranteedQColorModeId = new Guid("63605a64-b646-41ba-afde-bbe0d782f5a3");
		private FireAirflowStabilityTask _task;
		private System.Threading.Thread _updateThread;
		private DateTime _calculationStartTime;
		public AirflowStabilityForm()
		{
			this.InitializeComponent();
			this.Closed += delegate { this.StopUpdating(); };
			this.Calculate();
		}
		
		private void Calculate()
		{
			// Read once and captured, so the success callback restores indicators according to the
			// value at start; the error and cancel paths read the option again.
			bool automaticInclusionCalculations = IndicatorOptions.Default.AutomaticInclusionCalculations;
			if (automaticInclusionCalculations)
			{
				IoC.Scene.TurnOffAllIndicators(AirflowStabilityForm.IndicatorsField);
			}
			this._task = new FireAirflowStabilityTask();
			this.StartUpdating();
			if (automaticInclusionCalculations)
			{
				IoC.Scene.EnableDisplayMode(AirflowStabilityForm.DisplayRibGuaranteedQColorModeId);
			}
			this._task.Run(delegate(bool result)
			{
				if (result)
				{
					if (automaticInclusionCalculations)
					{
						IoC.Scene.TurnOnAllIndicators(AirflowStabilityForm.IndicatorsField);
					}
					// Stopping before Close lets the status loop exit after its current sleep; the
					// Closed handler then calls StopUpdating again, which only resets the same
					// field.
					this.StopUpdating();
					this.Close();
					IoC.Scene.Refresh();
					return;
				}
				this.FinishCalculationWithError(this._task.ErrorMessage);
			});
		}
		
		private void StartUpdating()
		{
			this._calculationStartTime = DateTime.Now;
			this._updateThread = new System.Threading.Thread(new System.Threading.ThreadStart(this.UpdateStatus));
			this._updateThread.IsBackground = true;
			this._updateThread.Start();
		}
		
		private void UpdateStatus()
		{
			// Only the elapsed time is shown; the loop ends when StopUpdating drops the thread.
			while (this._updateThread == System.Threading.Thread.CurrentThread)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
				{
					// Elapsed seconds are truncated by the int cast, so 2.9 s shows as 2.
					this._tElapsedTime.Text = string.Format("{0} {1}", (int)(DateTime.Now - this._calculationStartTime).TotalSeconds, IoC.Language.Text(CommonUITextModule.SecondUnitId));
				}), new object[0]);
				System.Threading.Thread.Sleep(1000);
			}
		}
		
		private void StopUpdating()
		{
			// The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
			this._updateThread = null;
		}
		
		private void FinishCalculationWithError(string errorMessage)
		{
			if (IndicatorOptions.Default.AutomaticInclusionCalculations)
			{
				IoC.Scene.TurnOnAllIndicators(AirflowStabilityForm.IndicatorsField);
			}
			this.StopUpdating();
			this._pbMain.Visibility = Visibility.Collapsed;
			this._tTitle.Visibility = Visibility.Collapsed;
			this._bInfo.Visibility = Visibility.Collapsed;
			this._tCalculationFailed.Visibility = Visibility.Visible;
			if (!string.IsNullOrEmpty(errorMessage))
			{
				this._tErrorMessage.Visibility = Visibility.Visible;
				this._tErrorMessage.Text = errorMessage;
			}
			this._btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
		}
		
		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			this._task.Cancel();
			if (IndicatorOptions.Default.AutomaticInclusionCalculations)
			{
				IoC.Scene.TurnOnAllIndicators(AirflowStabilityForm.IndicatorsField);
			}
			this.StopUpdating();
			this.Close();
		}
	}
}

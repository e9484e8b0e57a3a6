/*
 * Shows a progress window for a fire resistance analysis that starts in the constructor. While the
 * task runs, a background thread refreshes the elapsed time and a ribs counter once a second
 * through the dispatcher. On success the dangerous-overturning display mode is enabled, the window
 * closes and the scene is redrawn; on failure the window switches to its error view. Cancelling
 * stops the task and calls its delta-pressure restore before closing.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRASAREX.EmergencyPlan
{
	internal partial class FireResistanceAnalysisForm : Window
	{
		private FireResistanceAnalysisTask _task;
		private System.Threading.Thread _updateThread;
		private DateTime _calculationStartTime;
		
		public FireResistanceAnalysisForm()
		{
			this.InitializeComponent();
			this.Closed += delegate { this.StopUpdating(); };
			this.Calculate();
		}
		
		private void Calculate()
		{
			this._task = new FireResistanceAnalysisTask();
			this.StartUpdating();
			this._task.Run(delegate(bool result)
			{
				if (result)
				{
					IoC.Scene.EnableDisplayMode(DisplayDangerousOverturningRibsMode.ModeId);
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
			// The loop runs until StopUpdating drops the thread.
			while (this._updateThread == System.Threading.Thread.CurrentThread)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
				{
					this._tElapsedTime.Text = string.Format("{0} {1}", (int)(DateTime.Now - this._calculationStartTime).TotalSeconds, IoC.Language.Text(CommonUITextModule.SecondUnitId));
					// When the total is known (AllRibsCount > 0), the counter shows the passed
					// count, the localized connector and the total, so 12 and 40 give "12 out of
					// 40" in English; with a total of 0 only the passed count is shown.
					this._tRibsCount.Text = ((this._task.AllRibsCount > 0) ? (this._task.PassedRibsCount.ToString() + " " + IoC.Language.Text(FireResistanceAnalysisFormText.OutOfId) + " " + this._task.AllRibsCount.ToString()) : this._task.PassedRibsCount.ToString());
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
			this.StopUpdating();
			this._pbMain.Visibility = Visibility.Collapsed;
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
			// The calculation is cancelled before the restore, so the restore runs after the task
			// has been told to stop.
			this._task.CancelCalculation();
			this._task.RestoreDeltaPressures();
			this.StopUpdating();
			this.Close();
		}
	}
}

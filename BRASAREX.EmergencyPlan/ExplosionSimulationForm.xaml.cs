/*
 * Shows a progress window for an explosion simulation that starts in the constructor. The
 * emergency display mode is switched on before the task runs, then a background thread refreshes
 * the elapsed time and the task's explosion and path counts once a second through the dispatcher.
 * On success the pressure-gradient and destroyed-bulkhead display modes are enabled, the window
 * closes and the scene is redrawn. On failure the window switches to its error view and stays open
 * until the button, now labelled Close, is pressed.
 */
using BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRASAREX.EmergencyPlan
{
	internal partial class ExplosionSimulationForm : Window
	{
		private static readonly Guid DisplayEmergencyModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");
		
		private BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ExplosionSimulationTask _task;
		private System.Threading.Thread _updateThread;
		private DateTime _calculationStartTime;
		
		public ExplosionSimulationForm()
		{
			this.InitializeComponent();
			this.Closed += delegate { this.StopUpdating(); };
			this.Calculate();
		}
		
		private void Calculate()
		{
			IoC.Scene.EnableDisplayMode(ExplosionSimulationForm.DisplayEmergencyModeId);
			this._task = new BRASAREX.EmergencyPlan.Tasks.Explosion.Distribution.ExplosionSimulationTask();
			this.StartUpdating();
			this._task.Run(delegate(bool result)
			{
				if (result)
				{
					IoC.Scene.EnableDisplayMode(DisplayPressureDistributionGradientMode.ModeId);
					IoC.Scene.EnableDisplayMode(DisplayDestroyedByExplosionBulkheadsMode.ModeId);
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
			// Runs until StopUpdating drops the thread; each pass queues one refresh of elapsed time and of the
			// explosion and path counters.
			while (this._updateThread == System.Threading.Thread.CurrentThread)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
				{
					this._tElapsedTime.Text = string.Format("{0} {1}", (int)(DateTime.Now - this._calculationStartTime).TotalSeconds, IoC.Language.Text(CommonUITextModule.SecondUnitId));
					// The counters are read from the task while it runs, so each tick shows
					// whatever values the task holds at that moment.
					this._tExplosionCount.Text = this._task.ExplosionCount.ToString();
					this._tPathCount.Text = this._task.PathCount.ToString();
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
			// Only the progress bar is hidden here; the failure text, and the error message when
			// one is given, take its place.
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
			// Cancellation comes first, then the task's two restore calls, and only after them is
			// the status loop stopped and the window closed.
			this._task.CancelCalculation();
			this._task.RestorePressures();
			this._task.RestoreBulkheads();
			this.StopUpdating();
			this.Close();
		}
	}
}

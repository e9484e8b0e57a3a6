/*
 * Shows a progress window for a gas emission calculation that starts in the constructor. The
 * emergency display mode is enabled first, then a background thread refreshes the elapsed time and
 * the task's emission count once a second through the dispatcher. On success the gas concentration
 * colour mode is switched on when ShowFilling allows, the window closes and the scene is redrawn;
 * on failure the window shows its error view. Cancelling stops the task and restores
 * concentrations through it before closing.
 */
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BRASAREX.EmergencyPlan
{
	internal partial class GasEmissionCalculationForm : Window
	{
		/// <summary>
		/// Same id value that ExplosionSimulationForm enables before its run.
		/// </summary>
		private static readonly Guid DisplayEmergencyModeId = new Guid("ae402996-a4e3-4e23-8f7f-d63a57a0cf1e");
		
		public static readonly Guid DisplayRibGasConcentrationColorModeId = new Guid("e0a9c3b6-65eb-4fa0-a94f-532bac4aa0ee");
		
		/// <summary>
		/// Read in the completion callback, not when the task starts, so a value set after
		/// construction, such as in an object initializer, takes effect if assigned before the task
		/// reports its result.
		/// </summary>
		public bool ShowFilling { get; set; } = true;
		private GasEmissionCalculationTask _task;
		private System.Threading.Thread _updateThread;
		private DateTime _calculationStartTime;
		
		public GasEmissionCalculationForm()
		{
			this.InitializeComponent();
			this.Closed += delegate { this.StopUpdating(); };
			this.Calculate();
		}
		
		private void Calculate()
		{
			IoC.Scene.EnableDisplayMode(GasEmissionCalculationForm.DisplayEmergencyModeId);
			this._task = new GasEmissionCalculationTask();
			this.StartUpdating();
			this._task.Run(delegate(bool result)
			{
				if (result)
				{
					if (this.ShowFilling)
					{
						IoC.Scene.EnableDisplayMode(DisplayRibGasConcentrationColorModeId);
					}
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
			// Runs until StopUpdating drops the thread; until then the elapsed time and emission count refresh
			// every second.
			while (this._updateThread == System.Threading.Thread.CurrentThread)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(delegate()
				{
					this._tElapsedTime.Text = string.Format("{0} {1}", (int)(DateTime.Now - this._calculationStartTime).TotalSeconds, IoC.Language.Text(CommonUITextModule.SecondUnitId));
					this._tGasEmissionsCount.Text = this._task.GasEmissionsCount.ToString();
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
			// The progress bar, title and info block are hidden, leaving the failure text, the
			// message when non-empty, and the relabelled button.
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
			this._task.CancelCalculation();
			this._task.RestoreConcentrations();
			this.StopUpdating();
			this.Close();
		}
	}
}

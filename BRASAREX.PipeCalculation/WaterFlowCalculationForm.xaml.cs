using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using BRASAREX.PipeProperties;
using System;
using System.Threading;
using System.Windows;

namespace BRASAREX.PipeCalculation
{
	/// <summary>
	/// Interaction logic for WaterFlowCalculationForm.xaml.
	/// </summary>
	internal partial class WaterFlowCalculationForm : Window
	{
		#region Fields

		/// <summary>
		/// Calculation task.
		/// </summary>
		private WaterflowCalculationTask _task = null;

		/// <summary>
		/// Thread that updates information on the calculation process.
		/// </summary>
		private Thread _updateThread = null;

		/// <summary>
		/// The calculation start time.
		/// </summary>
		private DateTime _calculationStartTime;

		#endregion

		#region Constructors and destructors

		/// <summary>
		/// Creates a new instance of WaterFlowCalculationForm class.
		/// </summary>
		public WaterFlowCalculationForm()
		{
			this.InitializeComponent();
			// Closing by the title bar while the calculation runs cancels it as the cancel button does.
			this.Closed += (sender, e) =>
			{
				if (this._updateThread == null)
					return;
				this._task.CancelCalculation();
				this._task.RestoreRibsAndRibNodes();
				this._task.RestoreReducers();
				this.StopUpdating();
			};

			// The calculation starts as soon as the window is constructed, so creating this form
			// runs a calculation.
			this.Calculate();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Performs calculation.
		/// </summary>
		private void Calculate()
		{
			this._task = new WaterflowCalculationTask();

			// Raise the CalculationStarted event.
			IoC.Shell.RaiseShellEvent(WaterFlowCalculationForm.CalculationStartedEventId);

			// The status thread starts before Run, so the timer also covers the calculation's own
			// startup.
			this.StartUpdating();
			this._task.Run((bool result) =>
			{
				// On success the window closes and the results display mode is enabled; on failure
				// the window stays open to show the error.
				if (result)
				{
					// Stop updating and close the dialog window.
					this.StopUpdating();
					this.Close();

					// Raise the CalculationCompleted event.
					IoC.Shell.RaiseShellEvent(WaterFlowCalculationForm.CalculationCompletedEventId);

					// Show the results.
					IoC.Scene.EnableDisplayMode(DisplayClosedWaterReducersMode.ModeId);
					IoC.Scene.Refresh();
				}
				else
				{
					// Switch to error display mode.
					this.StopUpdating();
					// On failure the progress bar is swapped for the failure text, and the error
					// detail appears only when the task supplies one.
					this._pbMain.Visibility = Visibility.Hidden;
					this._tCalculationFailed.Visibility = Visibility.Visible;

					if (!string.IsNullOrEmpty(this._task.ErrorMessage))
					{
						this._tErrorMessage.Visibility = Visibility.Visible;
						this._tErrorMessage.Text = this._task.ErrorMessage;
					}

					// Change the Cancel button caption to Close.
					this._btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
				}
			}, null);
		}

		/// <summary>
		/// Starts updating.
		/// </summary>
		private void StartUpdating()
		{
			this._calculationStartTime = DateTime.Now;
			// This is a foreground thread that loops forever, so it must be stopped with
			// StopUpdating on every exit path, or it keeps running after the window closes.
			this._updateThread = new Thread(this.UpdateStatus);
			this._updateThread.Start();
		}

		/// <summary>
		/// Updates calculation status.
		/// </summary>
		private void UpdateStatus()
		{
			while (this._updateThread == Thread.CurrentThread)
			{
				// Controls are touched only through the dispatcher, because this loop runs off the
				// UI thread.
				Application.Current.Dispatcher.BeginInvoke((Action)(() =>
				{
					// Update the process status.
					this._tElapsedTime.Text =
						string.Format("{0} {1}", (int)(DateTime.Now - this._calculationStartTime).TotalSeconds, IoC.Language.Text(CommonUITextModule.SecondUnitId));
					this._tCalculationCount.Text = string.Format("{0}", this._task.ActualCalculationCount);
					this._tIterationCount.Text = string.Format("{0}", this._task.ActualIterationCount);
					this._tResultError.Text = AirUIHelpers.ConvertResultErrorToString(this._task.ResultError);
				}));

				// Update interval.
				Thread.Sleep(1000);
			}
		}

		/// <summary>
		/// Stops updating.
		/// </summary>
		private void StopUpdating()
		{
			// The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
			this._updateThread = null;
		}

		/// <summary>
		/// Handles Cancel button click.
		/// </summary>
		/// <param name="sender">Sender.</param>
		/// <param name="e">Event parameters.</param>
		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			// The order here is cancel first, then restore ribs, nodes and reducers, and only then
			// stop updating and close.
			this._task.CancelCalculation();
			this._task.RestoreRibsAndRibNodes();
			this._task.RestoreReducers();
			this.StopUpdating();
			this.Close();
		}

		#endregion

		#region Public fields

		/// <summary>
		/// Unique identifier of CalculationStarted event.
		/// </summary>
		public static readonly Guid CalculationStartedEventId = new Guid("ad75697d-a7da-4f30-b493-c7ffde004339");

		/// <summary>
		/// Unique identifier of CalculationCompleted event.
		/// </summary>
		public static readonly Guid CalculationCompletedEventId = new Guid("6a02a242-b0d2-487a-bb7e-18442c745852");

		#endregion
	}
}

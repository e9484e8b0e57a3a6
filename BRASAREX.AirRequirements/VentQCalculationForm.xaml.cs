using System;
using System.Windows;
using System.Threading;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal partial class VentQCalculationForm : Window
	{
		private Thread _updateThread;

		private DateTime _calculationStartTime;

		public VentQCalculationForm()
		{
			InitializeComponent();

			// Closing by the title bar while the calculation runs cancels it as the cancel button does.
			Closed += (sender, e) =>
			{
				if (_updateThread == null)
					return;
				Task.CancelCalculation();
				CalculationWasCancelled = true;
				StopUpdating();
			};

			Calculate();
		}

		public VentModeQCalculationTask Task { get; private set; }

		private void Calculate()
		{
			var shell = IoC.Shell;

			Task = new VentModeQCalculationTask();

			StartUpdating();

			// The callback decides the outcome: success closes the window and refreshes the scene,
			// failure keeps it open to show the error.
			Task.Calculate(result =>
			{
				if (result)
				{
					StopUpdating();
					WindowWasClosed = true;
					IoC.Scene.Refresh();
					Close();

					return;
				}

				CalculationWasCancelled = true;
				StopUpdating();

				// On failure the progress bar is swapped for the failure text and the Cancel
				// button becomes a Close button.
				_pbMain.Visibility = Visibility.Hidden;
				_tCalculationFailed.Visibility = Visibility.Visible;

				if (!string.IsNullOrEmpty(Task.ErrorMessage))
				{
					_tErrorMessage.Visibility = Visibility.Visible;
					_tErrorMessage.Text = Task.ErrorMessage;
				}

				_btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
			});
		}

		public bool CalculationWasCancelled { get; private set; }

		public bool WindowWasClosed { get; private set; }

		private void StartUpdating()
		{
			_calculationStartTime = System.DateTime.Now;
			_updateThread = new Thread(UpdateStatus);
			_updateThread.Start();
		}

		/// <summary>
		/// Runs until StopUpdating drops the thread, posting a UI refresh each second; Task is read inside the posted
		/// action, on the UI thread.
		/// </summary>
		private void UpdateStatus()
		{
			while (_updateThread == Thread.CurrentThread)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(() =>
				{
					_pbMain.Value = Task.CurrentIteration;
					_pbMain.Maximum = Task.IterationCount;

					// Elapsed time is truncated to whole seconds, e.g. 12.9 s shows as 12.
					_tElapsedTime.Text = $"{(int)(System.DateTime.Now - _calculationStartTime).TotalSeconds} {IoC.Language.Text(CommonUITextModule.SecondUnitId)}";
					_tIterationCount.Text = $"{Task.CurrentIteration}";
				}));

				Thread.Sleep(1000);
			}
		}

		private void StopUpdating()
		{
			// The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
			_updateThread = null;
		}

		private void BtCancelClick(object sender, RoutedEventArgs e)
		{
			// Cancelling also marks the window closed so the caller can tell user cancel from
			// failure.
			Task.CancelCalculation();
			CalculationWasCancelled = true;
			WindowWasClosed = true;
			StopUpdating();
			Close();
		}
	}
}

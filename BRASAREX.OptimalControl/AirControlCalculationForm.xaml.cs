/*
 * Runs an air-control calculation while this window is open and shows its progress. The
 * constructor starts the work at once. Calculate creates the task, raises the start event and
 * starts a polling thread, then runs the task with a result callback. The polling thread posts the
 * elapsed time, iteration count, fan pressure and error to the dispatcher once a second. On
 * success the window closes and the completion event and scene refresh follow. On failure the
 * window stays open with the failure texts. _updateThread is the shared signal that ends polling.
 */
using System;
using System.Threading;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

// ReSharper disable CSharpWarnings::CS1591

namespace BRASAREX.OptimalControl
{
    internal partial class AirControlCalculationForm
    {
        #region Events

        /// <summary>
        /// Shell event id raised by Calculate just before polling and the task start.
        /// </summary>
        public static readonly Guid CalculationStartedEventId = new Guid("8F812B5A-CFF0-4433-BD28-0E152D712CD2");

        /// <summary>
        /// Shell event id raised only when the task reports success, after this window has been
        /// closed.
        /// </summary>
        public static readonly Guid CalculationCompletedEventId = new Guid("E7D8CBA6-0C08-46BD-9DF1-22C23B891D35");

        #endregion

        #region Поля

        /// <summary>
        /// The only thread allowed to keep polling; UpdateStatus compares itself against this
        /// field, so replacing it or setting it to null ends the old loop.
        /// </summary>
        private Thread _updateThread;

        /// <summary>
        /// Elapsed time is measured from here and truncated by the int cast, so 12.7 seconds shows
        /// as "12" followed by the seconds unit text.
        /// </summary>
        private DateTime _calculationStartTime;

        /// <summary>
        /// Created anew by each Calculate call and read both by the polling thread and by the close
        /// and cancel paths.
        /// </summary>
        private AirControlTask _task;

        #endregion

        public AirControlCalculationForm()
        {
            InitializeComponent();

            // However the window is closed, the calculation and the polling thread end with it.
            Closed += (sender, e) =>
            {
                _task.CancelCalculation();
                StopUpdating();
            };

            // Because this runs in the constructor, the calculation is already under way by the
            // time the window can be shown.
            Calculate();
        }

        private void Calculate()
        {
            _task = new AirControlTask {SaveResultsAfterCalculation = true};

            IoC.Shell.RaiseShellEvent(CalculationStartedEventId);

            // Polling starts before Run so progress is displayed while the task works.
            StartUpdating();

            // The callback receives true when the calculation succeeded and false when it failed.
            _task.Run(result =>
            {
                if (result)
                {
                    // Polling is stopped before Close so the loop stops queueing status updates
                    // for the window.
                    StopUpdating();
                    Close();

                    // Order matters to listeners: the window is already closed when the completion
                    // event fires, and the scene refresh comes last.
                    IoC.Shell.RaiseShellEvent(CalculationCompletedEventId);
                    IoC.Scene.Refresh();
                }
                else
                {
                    StopUpdating();

                    // The window stays open on failure, swapping the progress bar for the failure
                    // text.
                    _pbMain.Visibility = Visibility.Hidden;
                    _tCalculationFailed.Visibility = Visibility.Visible;

                    // The error line is shown only when the task supplied a non-empty message.
                    if (!string.IsNullOrEmpty(_task.ErrorMessage))
                    {
                        _tErrorMessage.Visibility = Visibility.Visible;
                        _tErrorMessage.Text = _task.ErrorMessage;
                    }

                    // The button now reads as a close button, but its click handler still cancels,
                    // stops polling and closes.
                    _btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
                }
            });
        }

        #region Обновление информации на форме

        private void StartUpdating()
        {
            _calculationStartTime = DateTime.Now;

            // A separate thread polls the task, because the loop below runs until
            // StopUpdating drops it.
            _updateThread = new Thread(UpdateStatus);
            _updateThread.Start();
        }

        private void UpdateStatus()
        {
            // After StopUpdating clears the field this loop exits at its next check, which can be
            // up to a second later because of the sleep below.
            while (_updateThread == Thread.CurrentThread)
            {
                // Controls may only be touched on the UI thread; BeginInvoke queues the update
                // without making this loop wait for it.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _tElapsedTime.Text = string.Format("{0} {1}",
                        (int)(DateTime.Now - _calculationStartTime).TotalSeconds,
                        IoC.Language.Text(CommonUITextModule.SecondUnitId));

                    _tIterationCount.Text = string.Format("{0}", _task.ActualIterationCount);
                    
                    _tVentPressure.Text = string.Format("{0} {1}", IoC.UnitDisplayValueStr(FanPressureQuantity.IdValue, _task.MaxFanPressure, true),
                        IoC.UnitStr(FanPressureQuantity.IdValue));
                    
                    _tMaxError.Text = _task.ResultError.ConvertResultErrorToString();
                }));

                Thread.Sleep(1000);
            }
        }

        private void StopUpdating()
        {
            // The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
            _updateThread = null;
        }

        /// <summary>
        /// Cancel ends the task, stops polling and closes; the Closed handler then repeats the
        /// first two steps.
        /// </summary>
        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            _task.CancelCalculation();
            StopUpdating();
            Close();
        }

        #endregion
    }
}

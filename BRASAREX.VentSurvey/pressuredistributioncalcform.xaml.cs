using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;
using System;
using System.Threading;
using System.Windows;

namespace BRASAREX.VentSurvey
{
    /// <summary>
    /// Логика взаимодействия для PressureDistributionCalcForm.xaml
    /// </summary>
    internal partial class PressureDistributionCalcForm: Window
    {
        /// <summary>
        /// Display mode turned on after a successful calculation; its id must match the one the
        /// scene registers.
        /// </summary>
        public static readonly Guid WrongPressureDeltasModeId = new Guid("b2c5534a-c716-4696-9a0a-7dabdd1b4c41");

        PressureDistributionTask _task;
        Thread _updateThread;
        DateTime _calculationStartTime;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PressureDistributionCalcForm()
        {
            InitializeComponent();
            // Closing by the title bar while the calculation runs cancels it as the cancel button does.
            Closed += (sender, e) =>
            {
                if (_updateThread == null)
                    return;
                _task.CancelCalculation();
                StopUpdating();
            };

            Calculate();
        }

        void Calculate()
        {
            _task = new PressureDistributionTask();

            // The status thread starts before Run so the elapsed time counts from the moment the
            // task is launched.
            StartUpdating();

            _task.Run((result) =>
            {
                if (result)
                {
                    // The mode switch is postponed to the scene's next refresh instead of being
                    // applied while this dialog is still closing.
                    IoC.Scene.PostponeRefresh(() => IoC.Scene.EnableDisplayMode(WrongPressureDeltasModeId));
                    StopUpdating();
                    this.DialogResult = true;
                }
                else
                {
                    // On failure the dialog stays open: the progress bar is hidden, the failure
                    // text is shown and the cancel button becomes a close button.
                    StopUpdating();

                    _pbMain.Visibility = Visibility.Hidden;
                    _tCalculationFailed.Visibility = Visibility.Visible;

                    if (!string.IsNullOrEmpty(_task.ErrorMessage))
                    {
                        _tErrorMessage.Visibility = Visibility.Visible;
                        _tErrorMessage.Text = _task.ErrorMessage;
                    }

                    _btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
                }
            });
        }

        void StartUpdating()
        {
            _calculationStartTime = DateTime.Now;
            _updateThread = new Thread(UpdateStatus);
            _updateThread.Start();
        }

        void UpdateStatus()
        {
            // Loops until StopUpdating drops the thread; every pass queues a UI update through the
            // dispatcher because the form's controls belong to the UI thread.
            while (_updateThread == Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _tElapsedTime.Text = string.Format("{0} {1}", (int)((DateTime.Now - _calculationStartTime).TotalSeconds), IoC.Language.Text(CommonUITextModule.SecondUnitId));

                    _pbMain.Value = _task.ActualIterationCount;
                    // Value is assigned before Maximum, so for one tick Value may exceed the old
                    // Maximum; ProgressBar clamps it.
                    _pbMain.Maximum = _task.TotalIterationCount;

                    _tIterationCount.Text = string.Format("{0:#,0}", _task.ActualIterationCount);
                }));

                // The display refreshes once per second, so the elapsed time shows whole seconds,
                // truncated.
                Thread.Sleep(1000);
            }
        }

        void StopUpdating()
        {
            // The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
            _updateThread = null;
        }

        #region Events


        private void BtCancelClick(object sender, RoutedEventArgs e)
        {
            // Cancellation is requested before the updater stops and the dialog closes with a
            // false result.
            _task.CancelCalculation();
            StopUpdating();
            this.DialogResult = false;
        }

        #endregion
    }
}

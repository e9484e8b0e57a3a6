/*
 * A modal progress dialog that runs the rock heat calculation for one RockHeatModel over one
 * RockHeatDistribution. The constructor checks both arguments, starts the task and starts a
 * one-second status thread that posts to the UI dispatcher. The outcome goes back through
 * DialogResult: true on success and false on cancel. On failure the window stays open and shows
 * the error. Closing the window while the task runs cancels it.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class RockHeatModelCalculation : Window
    {
        public RockHeatModel HeatModel { get; private set; }
        
        public RockHeatDistribution HeatDistribution { get; private set; }
        
        private OneRibRockHeatCalculationTask _task;
        private Thread _updateThread;
        private DateTime _calculationStartTime;

        public RockHeatModelCalculation(
            RockHeatModel heatModel,
            RockHeatDistribution heatDistribution)
        {
            if (heatModel == null)
                throw new ArgumentNullException(nameof(heatModel));
            if (heatDistribution == null)
                throw new ArgumentNullException(nameof(heatDistribution));
            
            InitializeComponent();

            // Closing by the title bar while the calculation runs cancels it as the cancel button does.
            Closed += (sender, e) =>
            {
                // The field is null after StopUpdating, so a close that follows success or cancel
                // does not cancel again.
                if (_updateThread == null)
                    return;
                _task.CancelCalculation();
                StopUpdating();
            };
            
            HeatModel = heatModel;
            HeatDistribution = heatDistribution;
            
            Calculate();
        }

        private void Calculate()
        {
            _task = new OneRibRockHeatCalculationTask(HeatModel, HeatDistribution);
            StartUpdating();
            _task.Run(result =>
            {
                // In WPF, setting DialogResult closes the window, and ShowDialog in the calling
                // method then returns true.
                if (result == true)
                {
                    StopUpdating();
                    DialogResult = true;
                    return;
                }
                
                // On failure the window stays open with the error text, and the cancel button
                // becomes Close.
                StopUpdating();
                _pbMain.Visibility = Visibility.Hidden;
                _tCalculationFailed.Visibility = Visibility.Visible;
                
                if (!string.IsNullOrEmpty(_task.ErrorMessage))
                {
                    _tErrorMessage.Visibility = Visibility.Visible;
                    _tErrorMessage.Text = _task.ErrorMessage;
                }
                
                _btCancel.Content = IoC.Language.Text(
                    CommonUITextModule.CloseId);
            });
        }
        
        private void StartUpdating()
        {
            _calculationStartTime = DateTime.Now;
            _pbMain.Value = 0;
            // The bar runs from 0 to the distribution's duration in seconds, which matches the
            // seconds in _task.CurrentTime.
            _pbMain.Minimum = 0;
            _pbMain.Maximum = Conversions.FromDaysToSeconds(
                HeatDistribution.DurationInDays);
            _updateThread = new Thread(UpdateStatus);
            _updateThread.Start();
        }
        
        private void UpdateStatus()
        {
            // The loop ends once StopUpdating clears the field, though one more update may already
            // be queued.
            while (_updateThread == Thread.CurrentThread)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _pbMain.Value = _task.CurrentTime;

                    _tElapsedTime.Text = string.Format("{0} {1}",
                        (int)(DateTime.Now - _calculationStartTime).TotalSeconds,
                        IoC.Language.Text(CommonUITextModule.SecondUnitId));
                    
                    // Model seconds are shown as days to one decimal place, for example 129600 s
                    // shows as 1.5 days.
                    _tModelTime.Text = string.Format("{0} {1}",
                        Math.Round(Conversions.FromSecondsToDays(_task.CurrentTime), 1),
                        IoC.LanguageIsEnglish ? "days" : "дней");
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
            _task.CancelCalculation();
            StopUpdating();

            // Assigning false closes the window, and the Closed handler skips cancelling because
            // the field is already null.
            DialogResult = false;
        }
    }
}

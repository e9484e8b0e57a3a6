/*
 * A progress dialog that runs a heat calculation between two model times and starts the task as
 * soon as it is constructed. While the task runs, a background thread posts a status update to the
 * UI dispatcher once a second. The task reports back through two callbacks. On success the window
 * refreshes the scene, raises the completion event and closes. On failure it switches to an error
 * display. Cancel, Stop & Save and closing the window all end the status loop by clearing
 * _updateThread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class HeatModelCalculationForm : Window
    {
        /// <summary>
        /// Raised through the shell after a successful run, after the scene refresh and before the
        /// window closes.
        /// </summary>
        public static readonly Guid CalculationCompletedEventId =
            new Guid("602dd508-013b-4a65-beff-8881023e2b83");
        
        public HeatModel HeatModel { get; private set; }

        private HeatModelCalculationTask _task;
        /// <summary>
        /// Also serves as the run flag: the status loop continues only while this field refers to
        /// the loop's own thread.
        /// </summary>
        private Thread _updateThread;
        private DateTime _calculationStartTime;
        
        private readonly double _startTime;
        private readonly double _endTime;

        public HeatModelCalculationForm(
            HeatModel heatModel,
            double startTime,
            double endTime,
            bool addToPreviousResults = false)
        {
            if (heatModel == null)
                throw new ArgumentNullException(nameof(heatModel));

            _startTime = startTime;
            _endTime = endTime;
            
            InitializeComponent();

            // Closing by the title bar while the calculation runs cancels it as the cancel button does.
            Closed += (sender, e) =>
            {
                // StopUpdating has already cleared the field after cancel, Stop & Save or a
                // finished run, so closing then does not cancel a second time.
                if (_updateThread == null)
                    return;
                _task.CancelCalculation();
                StopUpdating();
            };
            
            HeatModel = heatModel;
            
            Calculate(addToPreviousResults);
        }

        private void Calculate(bool appendToPreviousResults)
        {
            IShell shell = IoC.Shell;
            
            // Append mode is true when the continue dialog starts the run and false for a full
            // calculation.
            _task = new HeatModelCalculationTask(HeatModel)
            {
                AppendToPreviousResults = appendToPreviousResults
            };
            StartUpdating();
            _task.Run(
                _startTime,
                _endTime,
                () =>
                {
                    // The first callback hides the window; the second receives whether the run
                    // succeeded.
                    Hide();
                }, 
                (bool result) =>
                {
                    // The loop stops on both outcomes before the window changes state.
                    StopUpdating();
                    
                    if (result)
                    {
                        IoC.Scene.Refresh();
                        shell.RaiseShellEvent(CalculationCompletedEventId);
                        Close();
                        return;
                    }
                
                    _pbMain.Visibility = Visibility.Hidden;
                    _tCalculationFailed.Visibility = Visibility.Visible;
                
                    if (!string.IsNullOrEmpty(_task.ErrorMessage))
                    {
                        _tErrorMessage.Visibility = Visibility.Visible;
                        _tErrorMessage.Text = _task.ErrorMessage;
                    }
                
                    // Nothing is left to stop, so the cancel button, relabelled Close, remains as
                    // the way out.
                    _btStopAndSave.Visibility = Visibility.Hidden;
                    _btCancel.Content = IoC.Language.Text(
                        CommonUITextModule.CloseId);
                });
        }

        private void StartUpdating()
        {
            _calculationStartTime = DateTime.Now;
            _pbMain.Value = 0;
            // The bar is scaled in model seconds, so the task time can be assigned to Value
            // directly.
            _pbMain.Minimum = _startTime;
            _pbMain.Maximum = _endTime;
            _updateThread = new Thread(UpdateStatus);
            _updateThread.Start();
        }

        private void UpdateStatus()
        {
            // The field is checked only once a second, so one more update can be posted after
            // StopUpdating.
            while (_updateThread == Thread.CurrentThread)
            {
                // Controls belong to the UI thread, so the task and the controls are read inside
                // the dispatched action.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        var modelTime = _task.Time;
                        var modelEndTime = _pbMain.Maximum;
                        
                        _pbMain.Value = modelTime; 
                        
                        var elapsed = (int)(DateTime.Now - _calculationStartTime).TotalSeconds;
                        _tElapsedTime.Text = TimeSpan.FromSeconds(elapsed).ToString();

                        // Extrapolates linearly from wall-clock time. Example: start 0, end 3600
                        // and model time 900 after 60 s gives 60 * 2700 / 900 = 180 s. Before the
                        // model time moves past the start it shows 1 s.
                        double remaining = 1;
                        if (modelTime > _startTime)
                            remaining = (int)(elapsed * (modelEndTime-modelTime) / (modelTime - _startTime));
                        _tRemainingTime.Text = TimeSpan.FromSeconds(remaining).ToString();
                        
                        _tModelTime.Text = TimeSpan.FromSeconds(modelTime).ToString();
                        _tTimeStep.Text = string.Format("{0} {1}", 
                            Math.Round(_task.RealModelTimeIncrement, 2),
                            IoC.Language.Text(CommonUITextModule.SecondUnitId));

                        // Private bytes divided by 1024 twice in integer math give whole
                        // megabytes, for example 524288000 gives 500.
                        _tMemoryUsage.Text = string.Format("{0} {1}",
                            Process.GetCurrentProcess().PrivateMemorySize64 / 1024 / 1024,
                            IoC.LanguageIsEnglish ? "MB" : "МБ");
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
            Close();
        }

        private void BtStopAndSave(object sender, RoutedEventArgs e)
        {
            _task.StopAndSaveCalculation();
            StopUpdating();
            Close();
        }
    }
}

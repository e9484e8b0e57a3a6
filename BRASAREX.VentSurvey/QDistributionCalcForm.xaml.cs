using System;
using System.Threading;
using System.Windows;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.VentSurvey;

/// <summary>
/// Interaction logic for QDistributionCalcForm.xaml
/// </summary>
internal partial class QDistributionCalcForm
{
    /// <summary>
    /// Создает экземпляр класса <see cref="QDistributionCalcForm"/>.
    /// </summary>
    public QDistributionCalcForm()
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
        
        // The calculation starts as soon as the window is built, so constructing the form is
        // enough to run it.
        Calculate();
    }

    /// <summary>
    /// Запускает задачу расчета.
    /// </summary>
    private void Calculate()
    {
        _task = new QDistributionTask();
        
        IoC.Shell.RaiseShellEvent(CalculationStartedEventId);
        
        // The status thread is started before Run, so elapsed time covers the whole calculation.
        StartUpdating();

        // On success the window closes and the scene switches to airflow display modes; on failure
        // the window stays open and shows the error, and Cancel turns into Close.
        _task.Run(null, result =>
        {
            if (result)
            {
                // Updates are stopped before Close so the status loop no longer posts to a closed
                // window.
                StopUpdating();
                Close();
                
                // The null-conditional on Shell here differs from the unguarded call made at
                // start.
                IoC.Shell?.RaiseShellEvent(CalculationCompletedEventId);
                IoC.Shell?.RaiseShellEvent(ClearSmokeFromSchemeEventId);

                IoC.Scene.EnableDisplayMode(DisplayAirflowDirectionsModeId);
                IoC.Scene.EnableDisplayMode(DisplayQsModeId);
                IoC.Scene.EnableDisplayMode(DisplayStationQModeId);
                IoC.Scene.Refresh();
            }
            else
            {
                StopUpdating();

                _pbMain.Visibility = Visibility.Hidden;

                _tCalculationFailed.Visibility = Visibility.Visible;
                
                // The extra message line appears only when the task supplied text; otherwise only
                // the generic failure label is shown.
                if (!string.IsNullOrEmpty(_task.ErrorMessage))
                {
                    _tErrorMessage.Visibility = Visibility.Visible;
                    _tErrorMessage.Text = _task.ErrorMessage;
                }

                _btCancel.Content = IoC.Language.Text(CommonUITextModule.CloseId);
            }
        });
    }

    /// <summary>
    /// Запускает процесс обновления индикатора начала вычмслений.
    /// </summary>
    private void StartUpdating()
    {
        _calculationStartTime = DateTime.Now;

        _updateThread = new Thread(UpdateStatus);
        _updateThread.Start();
    }
    
    /// <summary>
    /// Обновляет индикатор начала вычислений.
    /// </summary>
    private void UpdateStatus()
    {
        // The loop ends when StopUpdating drops the thread.
        while (_updateThread == Thread.CurrentThread)
        {
            // The text blocks belong to the UI thread, so every update is marshalled through the
            // dispatcher.
            Application.Current.Dispatcher.BeginInvoke(() =>
            {
                // Elapsed seconds are truncated, not rounded: 2.9 s shows as 2.
                _tElapsedTime.Text =
                    $"{(int)(DateTime.Now - _calculationStartTime).TotalSeconds} {IoC.Language.Text(CommonUITextModule.SecondUnitId)}";

                _tIterationCount.Text = $@"{_task.ActualIterationCount}";
                _tResultError.Text =  AirUIHelpers.ConvertResultErrorToString(_task.ResultError);

            });

            // The labels refresh about once per second.
            Thread.Sleep(1000);
        }
    }
    
    /// <summary>
    /// Останавливает процесс обновления индикатора начала вычмслений.
    /// </summary>
    private void StopUpdating()
    {
        // The status loop ends once it is no longer the current update thread (Thread.Abort throws on this runtime).
        _updateThread = null;
    }

    private void BtCancelClick(object sender, RoutedEventArgs e)
    {
        // Cancelling asks the task to stop and then closes without waiting for the task's result
        // callback.
        _task.CancelCalculation();

        StopUpdating();
        
        Close();
    }

    private QDistributionTask _task;
    private Thread _updateThread;
    private DateTime _calculationStartTime;
    
    /// <summary>
    /// Событие начала работы задачи вычислений.
    /// </summary>
    public static readonly Guid CalculationStartedEventId = new("8f812b5a-cff0-4433-bd28-0e152d712cd2");
    
    /// <summary>
    /// Событие окончания работы задачи вычислений.
    /// </summary>
    public static readonly Guid CalculationCompletedEventId = new("e7d8cba6-0c08-46bd-9df1-22c23b891d35");
    
    /// <summary>
    /// Событие удаления дымов из схемы.
    /// </summary>
    public static readonly Guid ClearSmokeFromSchemeEventId = new Guid("b745f6fc-bb62-4b34-a21c-a97aff44686c");

    private static readonly Guid DisplayAirflowDirectionsModeId = new Guid("4676df48-9171-4170-aaf1-884ebfd9d274");
    private static readonly Guid DisplayQsModeId = new Guid("a4da2cb3-a5fa-4ebd-b6f3-83ae4ebd5aa2");
    private static readonly Guid DisplayStationQModeId = new Guid("ed9b86c5-30a8-4603-9613-6501bd73ec73");
}

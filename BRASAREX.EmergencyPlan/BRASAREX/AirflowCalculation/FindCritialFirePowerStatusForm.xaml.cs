/*
 * Status window for a long-running calculation that shows the elapsed time and a status string
 * polled from the caller. The constructor starts a background loop that reads the status through
 * the supplied delegate once a second, formats the elapsed time, and pushes both values onto the
 * UI thread through the dispatcher. The loop and the caller share one CancellationTokenSource. The
 * Cancel command cancels it, the loop ends at its next check, and a cancellation message is shown.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;
using NotNullAttribute = BRASAREX.WelmeRen.Common.Annotations.NotNullAttribute;

namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Interaction logic for FindCritialFirePowerStatusForm.xaml
    /// </summary>
    internal partial class FindCritialFirePowerStatusForm: Window
    {
        /// <summary>
        /// These dependency properties let the XAML bind to values that the background loop sets
        /// through the dispatcher.
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register(nameof(StatusText), typeof(string), typeof(FindCritialFirePowerStatusForm), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty ElapsedTimeProperty =
            DependencyProperty.Register(nameof(ElapsedTime), typeof(string), typeof(FindCritialFirePowerStatusForm), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty CalculationFailedErrorTextProperty =
            DependencyProperty.Register(nameof(CalculationFailedErrorText), typeof(string), typeof(FindCritialFirePowerStatusForm), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty IsCalculationFailedProperty =
            DependencyProperty.Register(nameof(IsCalculationFailed), typeof(bool), typeof(FindCritialFirePowerStatusForm), new PropertyMetadata(false));

        /// <summary>
        /// Invoked from a thread-pool thread inside Task.Run, so the delegate must be callable off
        /// the UI thread.
        /// </summary>
        private readonly Func<string> _getStatusText;
        private readonly CancellationTokenSource _cancellationTokenSource;

        private DateTime _calculationStartTime;

        public string StatusText
        {
            get => (string)GetValue(StatusTextProperty);
            set => SetValue(StatusTextProperty, value);
        }

        public string ElapsedTime
        {
            get => (string)GetValue(ElapsedTimeProperty);
            set => SetValue(ElapsedTimeProperty, value);
        }

        public string CalculationFailedErrorText
        {
            get => (string)GetValue(CalculationFailedErrorTextProperty);
            set => SetValue(CalculationFailedErrorTextProperty, value);
        }

        public bool IsCalculationFailed
        {
            get => (bool)GetValue(IsCalculationFailedProperty);
            set => SetValue(IsCalculationFailedProperty, value);
        }

        public System.Windows.Input.ICommand CancelCommand { get; }

        public FindCritialFirePowerStatusForm(
            [NotNull] Func<string> getStatusText,
            [NotNull] CancellationTokenSource cancellationTokenSource)
        {
            _getStatusText = getStatusText ?? throw new ArgumentNullException(nameof(getStatusText));
            _cancellationTokenSource = cancellationTokenSource ?? throw new ArgumentNullException(nameof(cancellationTokenSource));

            CancelCommand = new RelayCommand(OnCanceled);

            InitializeComponent();
            // Polling begins as soon as the window is constructed, before it is shown.
            StartUpdateStatusLoop();
        }

        private void StartUpdateStatusLoop()
        {
            // The start time is taken on the calling thread before the task starts, so elapsed
            // time counts from construction of the window.
            _calculationStartTime = DateTime.Now;

            _ = Task.Run(
                () =>
                {
                    var token = _cancellationTokenSource.Token;

                    while (!token.IsCancellationRequested)
                    {
                        // For example, 3.456 seconds elapsed is shown as 3.46 followed by the
                        // localized seconds unit.
                        var elapsedSeconds = (DateTime.Now - _calculationStartTime).TotalSeconds;
                        var elapsedTimeStr = $"{Math.Round(elapsedSeconds, 2)} {IoC.Language.Text(CommonUITextModule.SecondUnitId)}";
                        // The status is read on the worker thread, and only the resulting strings
                        // are marshalled to the UI thread.
                        var statusText = _getStatusText.Invoke();

                        // Invoke blocks the worker until the UI thread has applied both values.
                        // When there is no dispatcher, the update is skipped and the loop carries
                        // on.
                        Application.Current.Dispatcher?.Invoke(
                            delegate
                            {
                                ElapsedTime = elapsedTimeStr;
                                StatusText = statusText;
                            });

                        // Cancellation is checked only between iterations, so the loop can take up
                        // to about a second to end after Cancel.
                        Thread.Sleep(TimeSpan.FromSeconds(1));
                    }
                }).ConfigureAwait(false);
        }

        protected virtual void OnCanceled(object a)
        {
            // Cancelling the shared source stops the status loop and also signals any work the
            // caller tied to the same token.
            _cancellationTokenSource.Cancel();

            // The message is set through the dispatcher, and it is not shown at all when there is
            // no dispatcher.
            if (Application.Current.Dispatcher != null)
            {
                Application.Current.Dispatcher.Invoke(delegate
                {
                    CalculationFailedErrorText = IoC.LanguageIsEnglish ? "Operation was canceled" : "Операция была отменена";
                });
            }
        }
    }
}

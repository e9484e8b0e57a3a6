/*
 * Status window for an airflow stability calculation that shows the elapsed time and the current
 * iteration count, and reports failure. The constructor registers a failure callback on one token
 * and starts a background loop. Once a second, the loop posts the elapsed time and iteration count
 * to the UI thread until either the cancellation token or the failure token is signalled. When the
 * failure token fires, the window marks itself failed and shows the text supplied by the caller.
 * The Cancel command only raises the Canceled event, so stopping the loop depends on whoever owns
 * the cancellation token.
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
    /// Interaction logic for AirflowStabilityStatusForm.xaml
    /// </summary>
    internal partial class AirflowStabilityStatusForm: Window
    {
        public static readonly DependencyProperty IterationCountProperty =
            DependencyProperty.Register(nameof(IterationCount), typeof(double), typeof(AirflowStabilityStatusForm), new PropertyMetadata((double)0));

        public static readonly DependencyProperty ElapsedTimeProperty =
            DependencyProperty.Register(nameof(ElapsedTime), typeof(string), typeof(AirflowStabilityStatusForm), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty CalculationFailedErrorTextProperty =
            DependencyProperty.Register(nameof(CalculationFailedErrorText), typeof(string), typeof(AirflowStabilityStatusForm), new PropertyMetadata(default(string)));

        public static readonly DependencyProperty IsCalculationFailedProperty =
            DependencyProperty.Register(nameof(IsCalculationFailed), typeof(bool), typeof(AirflowStabilityStatusForm), new PropertyMetadata(false));

        private DateTime _calculationStartTime;
        private readonly Func<double> _getIterationCount;
        private readonly Func<string> _getCalculationFailedErrorText;
        /// <summary>
        /// Signalling this token both stops the status loop and shows the error text, whereas the
        /// cancellation token only stops the loop.
        /// </summary>
        private readonly CancellationToken _failedToken;
        private readonly CancellationToken _cancellationToken;

        public event EventHandler Canceled;

        public double IterationCount
        {
            get => (double)GetValue(IterationCountProperty);
            set => SetValue(IterationCountProperty, value);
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

        public AirflowStabilityStatusForm(
            [NotNull] Func<double> getIterationCount,
            [NotNull] Func<string> getCalculationFailedErrorText,
            CancellationToken failedToken,
            CancellationToken cancellationToken)
        {
            _getIterationCount = getIterationCount ?? throw new ArgumentNullException(nameof(getIterationCount));
            _getCalculationFailedErrorText = getCalculationFailedErrorText ?? throw new ArgumentNullException(nameof(getCalculationFailedErrorText));
            _failedToken = failedToken;
            _cancellationToken = cancellationToken;

            CancelCommand = new RelayCommand(Cancel);

            // If the token is already signalled, Register runs FailedCalculation at once on this
            // thread, before InitializeComponent. Otherwise it runs on whichever thread signals
            // the token.
            _failedToken.Register(FailedCalculation);

            InitializeComponent();

            StartUpdateStatusLoop();
        }

        private void FailedCalculation()
        {
            // The callback can run on any thread, so both properties are set through the
            // dispatcher. The error text delegate is therefore called on the UI thread.
            Application.Current.Dispatcher.Invoke(
                delegate
                {
                    IsCalculationFailed = true;
                    CalculationFailedErrorText = _getCalculationFailedErrorText.Invoke();
                });
        }

        private void Cancel(object a)
        {
            OnCanceled();
        }

        private void StartUpdateStatusLoop()
        {
            _calculationStartTime = DateTime.Now;

            // The task is not awaited. Because the token is passed to Task.Run, the loop never
            // starts if cancellation was already requested.
            Task.Run(
                async () =>
                {
                    while (!_cancellationToken.IsCancellationRequested)
                    {
                        // After a failure the loop stops, and the last elapsed time and iteration
                        // count stay on screen.
                        if (_failedToken.IsCancellationRequested)
                        {
                            break;
                        }

                        // Both values are computed inside the UI-thread delegate, so the
                        // iteration-count delegate runs on the UI thread. The loop waits for the
                        // posted delegate to finish before the next delay.
                        await Application.Current.Dispatcher.BeginInvoke(
                            new Action(
                                delegate
                                {
                                    double elapsedSeconds = (DateTime.Now - _calculationStartTime).TotalSeconds;

                                    // Elapsed time is rounded to whole seconds; for example, 12.6
                                    // s is shown as 13 followed by the localized unit.
                                    ElapsedTime = $"{Math.Round(elapsedSeconds, 0)} {IoC.Language.Text(CommonUITextModule.SecondUnitId)}";
                                    IterationCount = _getIterationCount.Invoke();
                                }));

                        // Cancelling during the delay throws OperationCanceledException, which
                        // ends the task without a further update.
                        await Task.Delay(TimeSpan.FromMilliseconds(1000), _cancellationToken).ConfigureAwait(false);
                    }
                }, _cancellationToken);
        }

        /// <summary>
        /// Raised by the Cancel command; nothing in this class cancels either token itself.
        /// </summary>
        protected virtual void OnCanceled()
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }
    }
}

/*
 * Asks how far to extend a heat calculation and from which time, then passes the run to
 * HeatModelCalculationForm in append mode. The duration and start-from choice are kept in static
 * fields, so each new dialog shows the last values used. Pressing Enter and the Continue button
 * both lead to ContinueCalculation. That method hides this dialog, runs the calculation modally
 * and then closes.
 */
using System;
using System.Windows;
using System.Windows.Input;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.Heat
{
    internal partial class HeatCalculationContinueForm : Window
    {
        public static readonly Guid HeatModelViewModeId = 
            HeatModelCalculationMethod.HeatModelViewModeId;

        private readonly HeatModel _heatModel;

        /// <summary>
        /// Static, so the value survives between dialog instances; until a continuation is started
        /// it is 10 * 60 = 600 seconds.
        /// </summary>
        private static double _lastTimeDeltaInSeconds = 10 * 60;
        /// <summary>
        /// Index 0 starts from the end of the existing data and index 1 from the time typed in
        /// _tbStartTime.
        /// </summary>
        private static int _lastStartFromTypeIndex = 0;
        
        public HeatCalculationContinueForm(HeatModel heatModel)
        {
            if (heatModel == null)
                throw new ArgumentNullException(nameof(heatModel));

            _heatModel = heatModel;
            
            InitializeComponent();

            _tbDeltaTime.DurationInSeconds = _lastTimeDeltaInSeconds;
            _cbStartFrom.SelectedIndex = _lastStartFromTypeIndex;
            _tbStartTime.DurationInSeconds = SelectStartTimeInSeconds();

            // Runs once by hand because the handler is attached only afterwards. This makes the
            // start-time controls match the restored index.
            CbStartFromChanged(this, null);

            _cbStartFrom.SelectionChanged += CbStartFromChanged;
        }

        /// <summary>
        /// Uses the time currently displayed only if the heat mode is on, the displayed results
        /// belong to this model and a time is set; otherwise it uses the model data end time.
        /// </summary>
        private double SelectStartTimeInSeconds()
        {
            if (IoC.Scene.HasDisplayModeEnabled(HeatModelViewModeId) &&
                HeatModelResults.CurrentHeatModel == _heatModel)
            {
                if (HeatModelResults.CurrentTime.HasValue)
                    return HeatModelResults.CurrentTime.Value;
            }

            return _heatModel.ModelDataEndTime();
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ContinueCalculation(this, null);
            }
        }

        private void ContinueCalculation(object sender, RoutedEventArgs e)
        {
            // An empty field leaves the dialog open and the remembered values unchanged. Start
            // time is checked even when index 0 will not use it.
            if (!_tbDeltaTime.DurationInSeconds.HasValue)
                return;
            if (!_tbStartTime.DurationInSeconds.HasValue)
                return;

            _lastTimeDeltaInSeconds = _tbDeltaTime.DurationInSeconds.Value;
            _lastStartFromTypeIndex = _cbStartFrom.SelectedIndex;
            
            // Hidden rather than closed, so the nested modal run has a living owner; Close follows
            // once it returns.
            Hide();
            
            // Stays 0 if the combo box index is neither 0 nor 1.
            double startTimeInSeconds = 0;

            if (_cbStartFrom.SelectedIndex == 0)
            {
                startTimeInSeconds =  _heatModel.ModelDataEndTime();
            }
            else if (_cbStartFrom.SelectedIndex == 1)
            {
                startTimeInSeconds = _tbStartTime.DurationInSeconds.Value;
            }

            // Example: data ending at 3600 s with a 600 s duration runs from 3600 to 4200, with
            // true asking to add to previous results.
            var calculationForm = new HeatModelCalculationForm(
                _heatModel,
                startTimeInSeconds,
                startTimeInSeconds + _lastTimeDeltaInSeconds,
                true)
            {
                Owner = IoC.Shell.OwnerForDialogs
            };
            calculationForm.ShowDialog();
          
            Close();
        }

        private void CbStartFromChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            var visibility = _cbStartFrom.SelectedIndex == 1
                ? Visibility.Visible
                : Visibility.Collapsed;

            _tStartTime.Visibility = visibility;
            _tbStartTime.Visibility = visibility;
        }
    }
}

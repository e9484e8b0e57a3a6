/*
 * A status-bar slider in whole minutes drives the dynamic smoke spread. A user move stores the
 * time in seconds in ErPlan and redraws the spread. Refresh pulls the current maximum and time
 * back into the slider without redrawing.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Status-bar time line of the dynamic smoke spread: the slider sets the spreading time in
    /// minutes, up to PositionOptions.SmokeDistributionMaxDuration (ErPlan.SmokeSpreadingDuration
    /// holds seconds), and shows the spread for it.
    /// </summary>
    internal class SmokeTimeLine : UserControl
    {
        private static SmokeTimeLine _default;

        private readonly Slider _slider;
        private readonly TextBlock _tbTime;
        /// <summary>
        /// Set only during Refresh, so its programmatic value change skips the write-back and
        /// redraw.
        /// </summary>
        private bool _isRefreshing;

        public static SmokeTimeLine Default => _default ?? (_default = new SmokeTimeLine());

        private SmokeTimeLine()
        {
            // Ticks every 1 with snapping keep dragged values to whole minutes.
            _slider = new Slider { Width = 300, TickFrequency = 1, IsSnapToTickEnabled = true, VerticalAlignment = VerticalAlignment.Center };
            _tbTime = new TextBlock { Margin = new Thickness(4, 0, 0, 0), VerticalAlignment = VerticalAlignment.Center };
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(new TextBlock { Text = IoC.Language.Text(SmokeTimeLineText.TimeId), Margin = new Thickness(0, 0, 4, 0), VerticalAlignment = VerticalAlignment.Center });
            panel.Children.Add(_slider);
            panel.Children.Add(_tbTime);
            Content = panel;

            _slider.ValueChanged += (o, e) =>
            {
                _tbTime.Text = _slider.Value.ToString(CultureInfo.CurrentCulture);
                if (_isRefreshing)
                    return;
                // Minutes to seconds, e.g. 5 gives 300.
                ErPlan.SmokeSpreadingDuration = _slider.Value * 60;
                DisplaySmokeAlgorithm.Default.ShowSmokeDistribution();
            };
        }

        /// <summary>
        /// Shows the current spreading time within the current maximum.
        /// </summary>
        public void Refresh()
        {
            _isRefreshing = true;
            // Maximum is set before Value, so the slider checks the new value against the new
            // limit.
            _slider.Maximum = PositionOptions.Default.SmokeDistributionMaxDuration;
            // Seconds to minutes, e.g. 300 gives 5.
            _slider.Value = ErPlan.SmokeSpreadingDuration / 60;
            // Repeated because ValueChanged does not fire when the value is unchanged.
            _tbTime.Text = _slider.Value.ToString(CultureInfo.CurrentCulture);
            _isRefreshing = false;
        }
    }
}

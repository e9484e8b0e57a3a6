/*
 * WPF control that edits an optional duration, held in seconds, through fields for days, hours and
 * minutes. Coercion clamps DurationInSeconds into the minimum/maximum range, and every change to
 * it is drawn into the fields. When a field loses focus, the fields are summed back into
 * DurationInSeconds, DurationInSecondsChanged is raised, and the fields are redrawn in normalized
 * form. Changing either bound re-coerces the current duration.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public partial class TimeSpanControl : UserControl
    {
        /// <summary>
        /// Null means no duration and bypasses clamping; the change callback redraws the fields,
        /// and coercion clamps the value to the bounds.
        /// </summary>
        public static readonly DependencyProperty DurationInSecondsProperty =
            DependencyProperty.Register(
                "DurationInSeconds",
                typeof(double?),
                typeof(TimeSpanControl),
                new FrameworkPropertyMetadata(null, OnDurationInSecondsChanged, CoerceDurationInSeconds));

        /// <summary>
        /// Governs both directions: a zero duration shows a blank minutes field instead of 0, and
        /// fields summing to zero are stored as null.
        /// </summary>
        public static readonly DependencyProperty TreatZeroDurationAsNullProperty =
            DependencyProperty.Register(
                "TreatZeroDurationAsNull",
                typeof(bool),
                typeof(TimeSpanControl),
                new PropertyMetadata(false));

        /// <summary>
        /// Defaults to 0. It is coerced into 0..MaximumDurationInSeconds, and any change re-coerces
        /// DurationInSeconds.
        /// </summary>
        public static readonly DependencyProperty MinimumDurationInSecondsProperty =
            DependencyProperty.Register(
                "MinimumDurationInSeconds",
                typeof(double),
                typeof(TimeSpanControl),
                new FrameworkPropertyMetadata(0.0, OnMinDurationChanged, CoerceMinDuration));

        /// <summary>
        /// Defaults to TimeSpan.MaxValue in seconds, the same cap that CoerceMaxDuration enforces.
        /// </summary>
        public static readonly DependencyProperty MaximumDurationInSecondsProperty =
            DependencyProperty.Register(
                "MaximumDurationInSeconds",
                typeof(double),
                typeof(TimeSpanControl),
                new FrameworkPropertyMetadata(TimeSpan.MaxValue.TotalSeconds, OnMaxDurationChanged, CoerceMaxDuration));
        public double MinimumDurationInSeconds
        {
            get => (double)GetValue(MinimumDurationInSecondsProperty);
            set => SetValue(MinimumDurationInSecondsProperty, value);
        }

        public double MaximumDurationInSeconds
        {
            get => (double)GetValue(MaximumDurationInSecondsProperty);
            set => SetValue(MaximumDurationInSecondsProperty, value);
        }

        /// <summary>
        /// The fields exist only after InitializeComponent; leaving any of them commits the typed
        /// values.
        /// </summary>
        public TimeSpanControl()
        {
            InitializeComponent();
            _tbDays.LostFocus += (o, e) => OnControlLostFocus();
            _tbHours.LostFocus += (o, e) => OnControlLostFocus();
            _tbMinutes.LostFocus += (o, e) => OnControlLostFocus();
        }

        public bool TreatZeroDurationAsNull
        {
            get => (bool)GetValue(TreatZeroDurationAsNullProperty);
            set => SetValue(TreatZeroDurationAsNullProperty, value);
        }

        public double? DurationInSeconds
        {
            get => (double?)GetValue(DurationInSecondsProperty);
            set => SetValue(DurationInSecondsProperty, value);
        }

        /// <summary>
        /// Raised only by ReadCurrentDuration, after a field edit, not when DurationInSeconds is
        /// set from code or a binding.
        /// </summary>
        public event EventHandler DurationInSecondsChanged;

        private static void OnDurationInSecondsChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanControl)o).DisplayCurrentDuration();
        }

        /// <summary>
        /// Re-runs coercion so that a stored duration is pulled back inside the changed bound.
        /// </summary>
        private static void OnMaxDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanControl)o).CoerceValue(DurationInSecondsProperty);
        }

        private static void OnMinDurationChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            ((TimeSpanControl)o).CoerceValue(DurationInSecondsProperty);
        }

        /// <summary>
        /// With minimum 60 and maximum 3600, 30 becomes 60 and 5000 becomes 3600; null passes
        /// through.
        /// </summary>
        private static object CoerceDurationInSeconds(DependencyObject d, object value)
        {
            var owner = (TimeSpanControl)d;
            var duration = (double?)value;

            if (!duration.HasValue)
            {
                return duration;
            }
            if (duration < owner.MinimumDurationInSeconds)
            {
                return owner.MinimumDurationInSeconds;
            }
            if (duration > owner.MaximumDurationInSeconds)
            {
                return owner.MaximumDurationInSeconds;
            }

            return duration;
        }

        /// <summary>
        /// Raising to the minimum comes first, so with minimum 100 a proposed maximum of 50 becomes
        /// 100. After that, negatives become 0 and values above TimeSpan's range are capped.
        /// </summary>
        private static object CoerceMaxDuration(DependencyObject d, object value)
        {
            TimeSpanControl owner = (TimeSpanControl)d;
            double duration = (double)value;

            if (duration < owner.MinimumDurationInSeconds)
            {
                return owner.MinimumDurationInSeconds;
            }
            if (duration < 0)
            {
                return 0.0;
            }
            if (duration > TimeSpan.MaxValue.TotalSeconds)
            {
                return TimeSpan.MaxValue.TotalSeconds;
            }
            return duration;
        }

        /// <summary>
        /// The value is capped at the current maximum first and then floored at 0, so a minimum
        /// above the maximum is pulled down to it.
        /// </summary>
        private static object CoerceMinDuration(DependencyObject d, object value)
        {
            TimeSpanControl owner = (TimeSpanControl)d;
            var duration = (double)value;

            if (duration > owner.MaximumDurationInSeconds)
            {
                return owner.MaximumDurationInSeconds;
            }
            if (duration < 0)
            {
                return 0.0;
            }
            return duration;
        }

        /// <summary>
        /// Splits the duration into whole days, whole hours and minutes rounded to three decimals,
        /// leaving leading zero units blank. For example, 90061 s gives 1 d, 1 h and 1.017 min;
        /// 3600 s gives a blank days field, 1 h and 0 min.
        /// </summary>
        private void DisplayCurrentDuration()
        {
            var duration = DurationInSeconds;

            if (!duration.HasValue)
            {
                _tbDays.SetSelectedValue(null);
                _tbHours.SetSelectedValue(null);
                _tbMinutes.SetSelectedValue(null);
                return;
            }

            var ts = TimeSpan.Zero;

            // Values past TimeSpan's range make FromSeconds throw, and the display is then capped
            // at TimeSpan.MaxValue.
            try
            {
                ts = TimeSpan.FromSeconds(duration.Value);
            }
            catch (OverflowException)
            {
                ts = TimeSpan.MaxValue;
            }

            int days = (int)ts.TotalDays;

            if (days > 0)
            {
                _tbDays.SetSelectedValue(days);
            }
            else
            {
                _tbDays.SetSelectedValue(null);
            }

            ts -= TimeSpan.FromDays(days);
            int hours = (int)ts.TotalHours;

            // Once days are shown, hours show even when zero, so 1 d 0 h 5 min keeps its zero
            // field.
            if (hours > 0 || days > 0)
            {
                _tbHours.SetSelectedValue(hours);
            }
            else
            {
                _tbHours.SetSelectedValue(null);
            }

            ts -= TimeSpan.FromHours(hours);
            double minutes = Math.Round(ts.TotalMinutes, 3);

            if (minutes > 0 || hours > 0 || days > 0)
            {
                _tbMinutes.SetSelectedValue(minutes);
            }
            else
            {
                // A zero duration with no larger unit leaves minutes blank or shows 0, depending
                // on TreatZeroDurationAsNull.
                if (TreatZeroDurationAsNull)
                {
                    _tbMinutes.SetSelectedValue(null);
                }
                else
                {
                    _tbMinutes.SetSelectedValue(0.0);
                }
            }
        }

        /// <summary>
        /// Parses each field's text, skips blank or invalid fields and sums the rest; for example,
        /// days 1 and minutes 30 give 86400 + 1800 = 88200 s. All fields blank yields null. The
        /// assignment goes through coercion, so the stored value may differ from the sum.
        /// </summary>
        public void ReadCurrentDuration()
        {
            double? days = null;
            double? hours = null;
            double? minutes = null;

            _tbDays.ReadSelectedValueFromText();
            _tbHours.ReadSelectedValueFromText();
            _tbMinutes.ReadSelectedValueFromText();

            if (_tbDays.SelectedValue != null && _tbDays.SelectedValueIsValid())
            {
                days = (double)_tbDays.SelectedValue;
            }
            if (_tbHours.SelectedValue != null && _tbHours.SelectedValueIsValid())
            {
                hours = (double)_tbHours.SelectedValue;
            }
            if (_tbMinutes.SelectedValue != null && _tbMinutes.SelectedValueIsValid())
            {
                minutes = (double)_tbMinutes.SelectedValue;
            }

            if (!days.HasValue && !hours.HasValue && !minutes.HasValue)
            {
                DurationInSeconds = null;
            }
            else
            {
                var ts = new TimeSpan();

                // Each unit has its own overflow guard, so one oversized unit is dropped while the
                // others still count.
                try
                {
                    if (days.HasValue)
                    {
                        ts += TimeSpan.FromDays((double)days);
                    }
                }
                catch (OverflowException)
                {
                }

                try
                {
                    if (hours.HasValue)
                    {
                        ts += TimeSpan.FromHours((double)hours);
                    }
                }
                catch (OverflowException)
                {
                }

                try
                {
                    if (minutes.HasValue)
                    {
                        ts += TimeSpan.FromMinutes((double)minutes);
                    }
                }
                catch (OverflowException)
                {
                }

                DurationInSeconds = ts.TotalSeconds;

                if (DurationInSeconds == 0 && TreatZeroDurationAsNull)
                {
                    DurationInSeconds = null;
                }
            }

            // Raised in both branches, even when the value did not change.
            if (DurationInSecondsChanged != null)
            {
                DurationInSecondsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The explicit redraw matters when the total is unchanged. If the duration was 5400 s and
        /// the user clears hours and types 90 minutes, no property change fires, yet the fields are
        /// still rewritten as 1 h 30 min.
        /// </summary>
        internal void OnControlLostFocus()
        {
            ReadCurrentDuration();
            DisplayCurrentDuration();
        }

        /// <summary>
        /// This accessor, like HoursCount and MinutesCount, reads and writes its field directly;
        /// DurationInSeconds is not updated until the next ReadCurrentDuration.
        /// </summary>
        internal double? DaysCount
        {
            get => _tbDays.SelectedValue;
            set => _tbDays.SetSelectedValue(value);
        }

        internal double? HoursCount
        {
            get => _tbHours.SelectedValue;
            set => _tbHours.SetSelectedValue(value);
        }

        internal double? MinutesCount
        {
            get => _tbMinutes.SelectedValue;
            set => _tbMinutes.SetSelectedValue(value);
        }
    }
}

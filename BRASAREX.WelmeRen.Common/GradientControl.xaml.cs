/*
 * Code-behind for a gradient legend that shows a value range from top to bottom. The maximum is in
 * the editable box _tbT1, the minimum in _tbT6, and four read-only labels between them show values
 * spaced evenly across the range. Editing either end, or Apply, reads both boxes, stores the new
 * bounds, raises ValueRangeChanged and calls Refresh to rewrite all six values. Refresh sets a
 * guard flag while it writes the end boxes, so Apply ignores any calls made during those writes.
 * The control also cycles through three color-schema buttons and reports each switch through
 * ColorSchemaChanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.WelmeRen.Common
{
    public partial class GradientControl : UserControl
    {
        /// <summary>
        /// The raw bounds as last set. They can be inverted, and the public getters put them back
        /// in order.
        /// </summary>
        private double _maxGradientValue;
        private double _minGradientValue;
        private string _unitOfMeasure;
        private int _digitsAfterComma;

        public GradientControl()
        {
            InitializeComponent();

            // Defaults give a range from 0 to 100 with two decimals in the end boxes and no unit.
            MaxGradientValue = 100d;
            MinGradientValue = 0;
            UnitOfMeasure = "";
            DigitsAfterComma = 2;

            // Both end boxes share one handler, so changing either one re-applies the whole range.
            _tbT1.SelectedValueChanged += OnSelectedValueChanged;
            _tbT6.SelectedValueChanged += OnSelectedValueChanged;
        }

        /// <summary>
        /// Returns the larger of the two stored bounds, so the range is never reported upside down.
        /// For example, Max set to 10 and Min set to 50 makes this return 50 and MinGradientValue
        /// return 10.
        /// </summary>
        public double MaxGradientValue
        {
            get
            {
                if (_maxGradientValue > _minGradientValue)
                    return _maxGradientValue;
                return _minGradientValue;
            }
            set { _maxGradientValue = value; }
        }


        /// <summary>
        /// Returns the smaller stored bound. When the two bounds are equal, both getters return the
        /// same value.
        /// </summary>
        public double MinGradientValue
        {
            get
            {
                if (_minGradientValue < _maxGradientValue)
                    return _minGradientValue;
                return _maxGradientValue;
            }
            set { _minGradientValue = value; }
        }

        public string UnitOfMeasure
        {
            get { return _unitOfMeasure; }
            set
            {
                _unitOfMeasure = value;
                _tbT1.Unit = value;
                _tbT6.Unit = value;
            }
        }

        public int DigitsAfterComma
        {
            get { return _digitsAfterComma; }
            set
            {
                // A negative digit count is ignored. The previous value stays in force for this
                // control and both end boxes.
                if (value < 0) 
                    return;

                _digitsAfterComma = value;
                _tbT1.DigitsAfterComma = value;
                _tbT6.DigitsAfterComma = value;
            }
        }

        /// <summary>
        /// Set only while Refresh writes the end boxes. Apply returns at once while it is true,
        /// which keeps those writes from feeding back into Apply.
        /// </summary>
        private bool _valueRangeIsChanging;
        
        /// <summary>
        /// Maps to whichever schema button is visible: 0 for many colors, 1 for one color, 2 for
        /// two colors. If none is visible, the getter falls back to 0.
        /// </summary>
        public int ColorSchema
        {
            get
            {
                if (_bManyColors.Visibility == Visibility.Visible)
                    return 0;
                if (_bOneColor.Visibility == Visibility.Visible)
                    return 1;
                if (_bTwoColors.Visibility == Visibility.Visible)
                    return 2;
                return 0;
            }
            set
            {
                // A value outside 0–2 collapses all three buttons, after which the getter reports
                // 0.
                _bManyColors.Visibility =  value == 0 ? Visibility.Visible : Visibility.Collapsed;
                _bOneColor.Visibility = (value == 1) ? Visibility.Visible : Visibility.Collapsed;
                _bTwoColors.Visibility = (value == 2) ? Visibility.Visible : Visibility.Collapsed;
                
                // The event is raised on every assignment, even when the value does not change.
                var handler = ColorSchemaChanged;
                if (handler != null) 
                    handler(this, EventArgs.Empty);

            }
        }

        public event EventHandler ColorSchemaChanged;

        public bool CanChangeColor
        {
            get { return _btChangeColor.Visibility == Visibility.Visible; }
            set { _btChangeColor.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public event EventHandler ValueRangeChanged;

        private void RaiseValueRangeChanged()
        {
            if (ValueRangeChanged != null)
                ValueRangeChanged(this, EventArgs.Empty);
        }

        private void OnSelectedValueChanged(object sender, EventArgs e)
        {
            // Any value change in an end box runs the same path as Apply, with a null event
            // argument.
            Apply(sender, null);
        }


        /// <summary>
        /// Writes the ordered bounds into the end boxes, then fills the four middle labels at 4/5,
        /// 3/5, 2/5 and 1/5 of the way from min to max. For example, max 100 and min 0 give 80, 60,
        /// 40 and 20 with no decimals.
        /// </summary>
        public void Refresh()
        {
            // Without this flag, writing SelectedValue below could re-enter Apply through the
            // boxes' change handler.
            _valueRangeIsChanging = true;

            double max = MaxGradientValue;
            _tbT1.SelectedValue = max;
            double min = MinGradientValue;
            _tbT6.SelectedValue = min;

            _valueRangeIsChanging = false;

            int digitsAfterCommaForDisplay = DigitsAfterCommaForDisplay(max, min);

            // Max 2.5 and min 0.5 give a width of 2, so one decimal is used, and this label shows
            // (10 + 0.5) / 5 = 2.1 followed by the unit.
            _tbT2.Text = DisplayValueWithUnit((max*4 + min)/5, digitsAfterCommaForDisplay);
            _tbT3.Text = DisplayValueWithUnit((max*3 + min*2)/5, digitsAfterCommaForDisplay);
            _tbT4.Text = DisplayValueWithUnit((max*2 + min*3)/5, digitsAfterCommaForDisplay);
            _tbT5.Text = DisplayValueWithUnit((max + min*4)/5, digitsAfterCommaForDisplay);
        }

        private string DisplayValueWithUnit(double value, int digitsAfterComma)
        {
            // InvariantCulture always gives a period as the decimal separator. The unit follows a
            // space, so an empty unit leaves a trailing space.
            return Math.Round(value, digitsAfterComma).ToString(CultureInfo.InvariantCulture) + " " + UnitOfMeasure;
        }

        /// <summary>
        /// Chooses more decimals as the range gets narrower. A width of 5 or more gives 0, at least
        /// 1 gives 1, at least 0.1 gives 2, and so on down to 7 for at least 1e-6. Any width below
        /// 1e-6, including zero, gives 8.
        /// </summary>
        private static int DigitsAfterCommaForDisplay(double maxT, double minT)
        {
            double gradientWidth = maxT - minT;
            if (gradientWidth >= 0.001)
            {
                if (gradientWidth >= 0.1)
                {
                    if (gradientWidth >= 5)
                        return 0;
                    if (gradientWidth >= 1)
                        return 1;
                    return 2;
                }
                if (gradientWidth >= 0.01)
                    return 3;
                return 4;
            }
            if (gradientWidth >= 1e-5)
            {
                if (gradientWidth >= 1e-4)
                    return 5;
                return 6;
            }
            if (gradientWidth >= 1e-6)
                return 7;
            return 8;
        }


        /// <summary>
        /// Reads both boxes' text into their values. A box whose text does not parse keeps its
        /// stored bound. Listeners are notified, and then Refresh redraws.
        /// </summary>
        private void Apply(object sender, RoutedEventArgs e)
        {
            if (_valueRangeIsChanging)
                return;

            _tbT1.ReadSelectedValueFromText();
            if (_tbT1.SelectedValue != null)
                MaxGradientValue = _tbT1.SelectedValue.Value;
            _tbT6.ReadSelectedValueFromText();
            if (_tbT6.SelectedValue != null)
                MinGradientValue = _tbT6.SelectedValue.Value;

            // The event fires before Refresh, so handlers see the new bounds while the boxes still
            // hold the text as typed.
            RaiseValueRangeChanged();

            Refresh();
        }

        /// <summary>
        /// Each call moves to the next schema in the cycle 0 → 1 → 2 → 0. Each step goes through
        /// the ColorSchema setter, so ColorSchemaChanged is raised every time.
        /// </summary>
        private void ChangeColorSchema(object sender, RoutedEventArgs e)
        {
            switch (ColorSchema)
            {
                case 0:
                    ColorSchema = 1;
                    break;
                case 1:
                    ColorSchema = 2;
                    break;
                case 2:
                    ColorSchema = 0;
                    break;
            }
        }
    }
}

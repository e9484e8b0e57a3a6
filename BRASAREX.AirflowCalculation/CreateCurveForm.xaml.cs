/*
 * Dialog that collects a curve angle and a reverse flag; Save stores them and closes with a true
 * dialog result, while Escape closes without one.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Input;

namespace BRASAREX.AirflowCalculation
{
    internal partial class CreateCurveForm
    {
        public CreateCurveForm()
        {
            InitializeComponent();
        }

        public double Angle { get; private set; }
        public bool IsReversed { get; private set; }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;

            Close();
            e.Handled = true;
        }

        private void Save(object sender, RoutedEventArgs e)
        {
            // Angle stays at its prior value, 0 on a new form, unless the box holds a valid value.
            if (_tbAngle.SelectedValue.HasValue && _tbAngle.SelectedValueIsValid())
                Angle = _tbAngle.SelectedValue.Value;

            // An unset (null) check state counts as not reversed.
            IsReversed = _cbReverse.IsChecked == true;

            DialogResult = true;
            Close();
        }
    }
}

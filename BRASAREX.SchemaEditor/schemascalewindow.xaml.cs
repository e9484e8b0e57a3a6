/*
 * Dialog that shows the current map scale as a "1 to N" value and applies an edited value through
 * an undoable SetScaleCommand. It also remembers, in a static field across openings, whether
 * existing airways are scaled.
 */
using BRASAREX.WelmeRen.Common;
using System.Windows;
using System.Windows.Controls;

namespace BRASAREX.SchemaEditor
{
    partial class SchemaScaleWindow
    {
        static bool _scaleAirways = true;

        public SchemaScaleWindow()
        {
            this.InitializeComponent();
            // Save applies the inverse formula. For example, with ScaleXY 0.5 and FromPixelToMm(1)
            // 0.25, the box shows 0.5*1000/0.25 = 2000. Saving 2000 gives back 2000*0.25/1000 =
            // 0.5.
            double averageScale = System.Math.Round(IoC.Geolocation.ScaleXY * 1000 / Conversions.FromPixelToMm(1), 0);
            _tbScale.SelectedValue = averageScale;
            _cbScaleAirways.IsChecked = _scaleAirways;
        }

        void Save(object sender, RoutedEventArgs e)
        {
            double? averageScale = null;
            if (_tbScale.SelectedValue.HasValue && _tbScale.SelectedValueIsValid())
                averageScale = _tbScale.SelectedValue.Value * Conversions.FromPixelToMm(1) / 1000;

            // The checkbox choice is remembered even when the scale value is invalid.
            _scaleAirways = _cbScaleAirways.IsChecked == true;

            // With an empty or invalid scale, no command runs, but the window still closes.
            if (averageScale != null)
                new SetScaleCommand((double)averageScale) { TransformRibs = _scaleAirways }.Execute().Register();

            this.Close();
        }
    }
}

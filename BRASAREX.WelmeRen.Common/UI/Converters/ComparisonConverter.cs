/*
 * Convert gives true when the value equals the converter parameter, and null for a null value.
 * ConvertBack returns the parameter only for true, otherwise Binding.DoNothing, which leaves the
 * source unchanged.
 */
using System;
using System.Windows.Data;

namespace BRASAREX.WelmeRen.Common.UI.Converters
{
    public class ComparisonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value?.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value != null && value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }
}

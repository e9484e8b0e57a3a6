/*
 * One-way converter: Visible becomes Collapsed, and Collapsed or Hidden becomes Visible. The value
 * must be a boxed Visibility, since the unboxing cast throws otherwise; ConvertBack throws
 * NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace BRASAREX.WelmeRen.Common.UI.Converters
{
    public class InverseVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (Visibility)value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

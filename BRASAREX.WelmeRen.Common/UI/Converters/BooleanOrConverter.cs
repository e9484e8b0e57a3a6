/*
 * One-way multi-binding converter that gives true if any bound value is a boolean true. Non-bool
 * entries, such as unset values, are skipped, so no bools at all gives false; ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace BRASAREX.WelmeRen.Common.UI.Converters
{
    public class BooleanOrConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.OfType<bool>().Any(b => b);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("BooleanAndConverter is a OneWay converter.");
        }
    }
}

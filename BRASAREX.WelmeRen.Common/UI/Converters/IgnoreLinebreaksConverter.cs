using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace BRASAREX.WelmeRen.Common.UI.Converters
{
    /// <summary>
    /// Replaces line breaks with a space plus zero-width space so text shows on one line and can be
    /// restored by ConvertBack.
    /// </summary>
    public class IgnoreLinebreaksConverter : IValueConverter
    {
        private const string Sub = " \u200B";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var input = (string)value;
            return !string.IsNullOrEmpty(input) ? Regex.Replace(input, Environment.NewLine, Sub) : input;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var input = (string)value;
            return !string.IsNullOrEmpty(input) ? Regex.Replace(input, Sub, Environment.NewLine) : input;
        }
    }
}

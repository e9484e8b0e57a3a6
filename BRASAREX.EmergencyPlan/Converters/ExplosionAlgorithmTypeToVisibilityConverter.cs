/*
 * Maps an explosion algorithm type to the Visibility named by the binding parameter, but only for
 * the percussion wave type; any other type, including null, raises ArgumentOutOfRangeException,
 * and converting back is not supported.
 */
using BRASAREX.EmergencyPlan.Services;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BRASAREX.EmergencyPlan.Converters
{
    public sealed class ExplosionAlgorithmTypeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var algorithmType = (ExplosionAlgorithmTypeBase)value;
            // If the parameter does not parse, visibility keeps its default, Visibility.Visible.
            Enum.TryParse((string)parameter, out Visibility visibility);
            if (algorithmType is PercussionWaveExplosionAlgorithmType) return visibility;

            throw new ArgumentOutOfRangeException(nameof(algorithmType));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

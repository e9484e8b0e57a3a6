/*
 * Shows an element only when the runtime type of the bound value exactly equals the type whose
 * name is passed as the string parameter and resolved with Type.GetType; a null value, a null
 * parameter or a name that does not resolve yields Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace BRASAREX.EmergencyPlan.Converters
{
    public class TypeToHidingVisibilityConverter : IValueConverter
    {
         object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = Visibility.Collapsed; 
            if (parameter == null) return result;
            if (value == null) return result;
            var searchingType = System.Type.GetType(parameter as string);
            if (searchingType == null) return result;
            // The comparison is exact, so an instance of a subclass of the named type gives
            // Collapsed.
            return (value.GetType() == searchingType) ? Visibility.Visible : Visibility.Collapsed;
        }
        
        [Obsolete("Not supported", true)]
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

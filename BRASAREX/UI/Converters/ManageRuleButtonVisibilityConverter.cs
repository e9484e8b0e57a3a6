using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.UI.Converters
{
    /// <summary>
    /// Converter object target type to visibility.
    /// </summary>
    public class ManageRuleButtonVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Convert CheckupRuleViewModel type to the Visibility.
        /// If parameter == Active returns Visible for pending rules, otherwise Collapsed.
        /// Else if parameter == Pending returns Visible for rules that are not pending, otherwise Collapsed.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var checkupRuleViewModel = value as CheckupRuleViewModel;

            // Anything other than a rule view model, including null, hides the button.
            if (checkupRuleViewModel == null)
                return Visibility.Collapsed;

            var checkupRule = checkupRuleViewModel.CheckupRule;
            
            // A missing or unknown parameter falls through to Collapsed, and a non-string
            // parameter makes this cast throw.
            switch ((string)parameter)
            {
                case "Active":
                    // "Active" shows the button only while the rule is pending.
                    return checkupRule.IsPending
                        ? Visibility.Visible
                        : Visibility.Collapsed;
                case "Pending":
                    // "Pending" is the reverse: the button shows only for rules that are not
                    // pending.
                    return checkupRule.IsPending
                        ? Visibility.Collapsed
                        : Visibility.Visible;
            }

            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

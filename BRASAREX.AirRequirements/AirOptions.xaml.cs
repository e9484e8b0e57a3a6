/*
 * Shows the air requirements settings as an options page. InitializeForm fills the controls from
 * AirService.Default, and Save writes the chosen calculation method and fan calculation method
 * back. The hierarchy sites rule checkbox works differently: its handlers write
 * IoC.EnableHierarchySitesRule on every toggle, so that setting changes even if Save is never
 * called.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Interaction logic for AirOptions.xaml
    /// </summary>
    internal partial class AirOptions: IOptionsForm
    {
        public static readonly Guid IdValue = new Guid("63879cac-e436-42b8-ba52-4b3c77ff304e");

        public AirOptions()
        {
            InitializeComponent();
        }

        public Guid Id => IdValue;

        public string DisplayName => IoC.LanguageIsEnglish ? "Air Requirements" : "Расчет воздуха";

        public double OrderIndex => 5;

        public FrameworkElement UI => this;

        public void InitializeForm()
        {
            var airService = AirService.Default;
            _cbMethod.ItemsSource = airService.Methods.OrderBy(m => m.Name);
            _cbMethod.SelectedValue = airService.Method();
            // The enum value is used as the item position, so the combo items must follow the
            // FanCalcMethods numeric order. Save relies on the same mapping in reverse.
            _cbFanCalcMethod.SelectedIndex = (int)airService.FanCalcMethod;
            _cbEnableRule.IsChecked = IoC.EnableHierarchySitesRule;
        }

        public void Save()
        {
            var airService = AirService.Default;

            // If nothing is selected, the stored method id is left unchanged.
            if (_cbMethod.SelectedValue is IAirCalculationMethod method) airService.MethodId = method.Id;

            // SelectedIndex is -1 when nothing is selected, and casting it would give an undefined
            // enum value.
            if (_cbFanCalcMethod.SelectedIndex >= 0)
            {
                airService.FanCalcMethod = (FanCalcMethods)_cbFanCalcMethod.SelectedIndex;
            }
        }

        private void CbEnableRule_OnChecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                // A null, indeterminate state counts as false.
                IoC.EnableHierarchySitesRule = checkBox.IsChecked ?? false;
            }
        }

        private void CbEnableRule_OnUnchecked(object sender, RoutedEventArgs e)
        {
            if (sender is CheckBox checkBox)
            {
                IoC.EnableHierarchySitesRule = checkBox.IsChecked ?? false;
            }
        }
    }
}

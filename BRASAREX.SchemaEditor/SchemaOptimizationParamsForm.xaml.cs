/*
 * Dialog in which the user picks rib selectors and a scope for schema optimization. The caller
 * reads SelectedRibSelectors and UseVisibleRibsOnly after OK has set DialogResult.
 */
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Core;
using System.Windows.Markup;

namespace BRASAREX.SchemaEditor
{
    /// <summary>
    /// Параметры расчета оптимальной схемы.
    /// </summary>
    internal partial class SchemaOptimizationParamsForm : Window
    {
        private readonly List<RibSelectorVM> _ribSelectors = new List<RibSelectorVM>();

        public SchemaOptimizationParamsForm()
        {
            InitializeComponent();
            // Every registered IRibNetOptimizationRibSelector is wrapped in a RibSelectorVM,
            // ordered by OrderIndex and shown in the items control.
            _ribSelectors.AddRange(IoC.Default.GetAll<IRibNetOptimizationRibSelector>().OrderBy(s => s.OrderIndex).Select(s => new RibSelectorVM(s)));
            _icRibSelectors.ItemsSource = _ribSelectors;
        }

        /// <summary>
        /// Пользовательские селектора выработок.
        /// </summary>
        public IRibNetOptimizationRibSelector[] SelectedRibSelectors => _ribSelectors.Where(s => s.IsSelected).Select(s => s.RibSelector).ToArray();

        /// <summary>
        /// Только видимые выработки.
        /// </summary>
        public bool UseVisibleRibsOnly => (string)(_cbScope.SelectedItem as ComboBoxItem)?.Tag == "VisibleRibsOnly";

        private void OkClick(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult closes a window shown with ShowDialog and makes
            // ShowDialog return true.
            DialogResult = true;
        }
    }
}

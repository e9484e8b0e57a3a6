/*
 * Ribbon group for airflow calculation: its controls bind to a new AirflowCalculationRibbonVM, and
 * the IExtraUIElement members place it under the name "Air" with location "Before" and order index
 * 0, returning itself as the UI.
 */
using System.Windows;
using BRASAREX.WelmeRen.Common;

using Fluent;

using System.Windows.Controls;
namespace BRASAREX.AirflowCalculation
{
    /// <summary>
    /// Логика взаимодействия для AirflowCalculationRibbon.xaml
    /// </summary>
    internal partial class AirflowCalculationRibbon : RibbonGroupBox, IExtraUIElement
    {
        public AirflowCalculationRibbon()
        {
            InitializeComponent();
            DataContext = new AirflowCalculationRibbonVM();
        }

        public string ElementName => "Air";
        
        public string Location => "Before";

        public double OrderIndex => 0;

        public FrameworkElement UI => this;
    }
}

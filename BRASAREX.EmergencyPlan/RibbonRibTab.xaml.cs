/*
 * Fluent ribbon group box offered as an extra UI element, with a RibbonRibTabVM as its data
 * context.
 */
using System.Windows;
using System.Windows.Controls;
using Fluent;

using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Логика взаимодействия для RibbonRibTab.xaml
    /// </summary>
    internal partial class RibbonRibTab : RibbonGroupBox, IExtraUIElement
    {
        public RibbonRibTab( )
        {
            this.InitializeComponent();
            DataContext = new RibbonRibTabVM();
        }

        /// <summary>
        /// These values give the element name "RibContextual" and the position "After" for placing
        /// this group.
        /// </summary>
        public string ElementName => "RibContextual";
        public string Location  => "After";

        public double OrderIndex => 1f;

        public FrameworkElement UI => this;
    }
}

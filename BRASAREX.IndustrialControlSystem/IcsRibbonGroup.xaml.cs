/*
 * A ribbon group that places itself After the element named "Air" with order index 2 and binds its
 * XAML to a new IcsRibbonGroupVM.
 */
using System.Windows;
using Fluent;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.IndustrialControlSystem
{
    internal partial class IcsRibbonGroup : RibbonGroupBox, IExtraUIElement
    {
        public IcsRibbonGroup()
        {
            InitializeComponent();
            DataContext = new IcsRibbonGroupVM();
        }

        public string ElementName => "Air";
        public string Location => "After";
        public double OrderIndex => 2;
        public FrameworkElement UI => this;
    }
}

/*
 * Builds a ribbon tab whose header and three group headers come from the language service. It
 * binds the tab to the shared RibbonViewTabVM.Default view model and asks that model to fill its
 * view frames. It reports a fixed Id, an order value and itself as its UI.
 */
using BRASAREX.WelmeRen.Common;
using Fluent;
using System;
using System.Windows.Markup;

namespace BRASAREX
{
    /// <summary>
    /// Interaction logic for RibbonViewTab.xaml
    /// </summary>
    internal partial class RibbonViewTab : RibbonTabItem, IRibbonTab
    {
        /// <summary>
        /// Static, so every instance reports the same Id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("59aebcfe-1abd-47ee-a3e4-da40a8a95a17");

        public Guid Id
        {
            get
            {
                return IdValue;
            }
        }

        public RibbonViewTab()
        {
            InitializeComponent();
            // All instances bind to the one static Default model rather than to a model of their
            // own.
            DataContext = RibbonViewTabVM.Default;
            Header = IoC.Language.Text(RibbonViewTabTextModule.HeaderId);
            ViewFrames.Header = IoC.Language.Text(RibbonViewTabTextModule.ViewFramesId);
            Action.Header = IoC.Language.Text(RibbonViewTabTextModule.ActionId);
            View.Header = IoC.Language.Text(RibbonViewTabTextModule.LayersId);
            RibbonViewTabVM.Default.PopulateViewFrames();
        }

        public double OrderIndex { get { return 2; } }

        public System.Windows.FrameworkElement UI { get { return this; } }
    }
}

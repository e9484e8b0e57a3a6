using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX
{
    /// <summary>
    /// Interaction logic for RibbonHandbooksTab.xaml
    /// </summary>
    internal partial class RibbonHandbooksTab : IRibbonTab
    {
        /// <summary>
        /// This tab's identifier
        /// </summary>
        public static readonly Guid IdValue = new Guid("76052233-db9c-4d97-a586-096858fce247");

        /// <summary>
        /// This tab's identifier
        /// </summary>
        public Guid Id => IdValue;

        public RibbonHandbooksTab()
        {
            InitializeComponent();
            // This is set after InitializeComponent. Each tab instance gets its own view model,
            // and the XAML bindings resolve against it.
            DataContext = new RibbonHandbooksTabVM();
        }

        /// <summary>
        /// The index that affects this tab's position against other tabs.
        /// </summary>
        public double OrderIndex => 11d;

        /// <summary>
        /// The tab is its own visual element, so the shell hosts it directly.
        /// </summary>
        public FrameworkElement UI => this;
    }
}

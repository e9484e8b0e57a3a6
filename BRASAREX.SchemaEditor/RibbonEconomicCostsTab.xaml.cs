using System;
using Fluent;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.SchemaEditor
{
    internal partial class RibbonEconomicCostsTab : IRibbonTab
    {
        /// <summary>
        /// The tab is identified by this id.
        /// </summary>
        public static readonly Guid IdValue = new Guid("33C95101-5A24-43A4-A703-B02C166563E8");

        #region Implementation of IRibbonTab

        /// <summary>
        /// Gets Guid of the tab
        /// </summary>
        public Guid Id { get => IdValue; }

        public RibbonEconomicCostsTab()
        {
            InitializeComponent();

            // Each tab builds its own view model, and each one subscribes to shell events.
            DataContext = new RibbonEconomicCostsTabVM();
        }

        /// <summary>
        /// Gets order index of the tab
        /// </summary>
        public double OrderIndex { get => 10.2; }

        public FrameworkElement UI { get => this; }

        #endregion
    }
}

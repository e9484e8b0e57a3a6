/*
 * Code-behind of the pipe ribbon tab. It exposes itself as the tab's UI through IRibbonTab and
 * binds a new PipeRibbonTabVM as its data context.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.PipeCalculation
{
    /// <summary>
    /// Interaction logic for PipeRibbonTab.xaml
    /// </summary>
    public partial class PipeRibbonTab : IRibbonTab
    {
        #region Constructors

        public PipeRibbonTab()
        {
            InitializeComponent();
            // The view model subscribes to shell events in its constructor, so each tab instance
            // adds its own handler.
            this.DataContext = new PipeRibbonTabVM();
        }

        #endregion

        #region IRibbonTab

        public Guid Id
        {
            get { return IdValue; }
        }

        public System.Windows.FrameworkElement UI
        {
            get { return this; }
        }

        public Double OrderIndex
        {
            get { return 10; }
        }

        #endregion

        public static readonly Guid IdValue = new Guid("23f8346c-e3e4-41f5-8cab-844b1fe3434a");
    }
}

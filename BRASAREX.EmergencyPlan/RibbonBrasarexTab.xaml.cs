/*
 * Ribbon tab for the emergency-plan controls. It creates its own RibbonBrasarexTabVM as data
 * context, which also makes that model RibbonBrasarexTabVM.Default, and reports a fixed id and an
 * order index of 4.65 to the host.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX.EmergencyPlan
{
    /// <summary>
    /// Вкладка ПЛА: задействование плана и режимы его просмотра.
    /// </summary>
    internal partial class RibbonBrasarexTab : RibbonTabItem, IRibbonTab
    {
        public static readonly Guid IdValue = new Guid("b3f2d6a4-6f1e-4c8b-9a27-0d5e4c7b1f93");

        public Guid Id => IdValue;

        public RibbonBrasarexTab()
        {
            InitializeComponent();
            DataContext = new RibbonBrasarexTabVM();
        }

        public double OrderIndex => 4.65;

        public FrameworkElement UI => this;
    }
}

/*
 * Ribbon tab identified by a fixed Guid and ordered at 4.7, whose XAML content is bound to a
 * freshly created RibbonAccidentTabVM and returned itself as its UI.
 */
using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    partial class RibbonAccidentTab : IRibbonTab
    {
        public static readonly Guid IdValue = new Guid("09c59673-d17f-49cf-9cc4-008bb2eca50e");

        public Guid Id => IdValue;

        public RibbonAccidentTab()
        {
            InitializeComponent();
            DataContext = new RibbonAccidentTabVM();
        }

        public double OrderIndex => 4.7;

        public FrameworkElement UI => this;
    }//Class
}//NS

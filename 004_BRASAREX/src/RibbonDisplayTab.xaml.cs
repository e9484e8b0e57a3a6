using System;
using System.Windows;
using BRASAREX.WelmeRen.Common;
using Fluent;

namespace BRASAREX
{
    /// <summary>
    /// Вкладка ленты с сохранёнными настройками отображения
    /// </summary>
    internal partial class RibbonDisplayTab : RibbonTabItem, IRibbonTab
    {
        public static readonly Guid IdValue = new Guid("e3a7c915-6b2d-4f08-a4c1-9d5e2b7f8a60");

        public Guid Id => IdValue;

        public RibbonDisplayTab()
        {
            InitializeComponent();
            Header = IoC.Language.Text(RibbonDisplayTabText.HeaderId);
            _gSettings.Header = IoC.Language.Text(RibbonDisplayTabText.SettingsId);
            DataContext = RibbonDisplayTabVM.Default;
        }

        public double OrderIndex => 3;

        public FrameworkElement UI => this;
    }
}

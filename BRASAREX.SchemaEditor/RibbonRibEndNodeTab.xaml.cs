/*
 * Ribbon tab shown when an end node is selected. Its constructor builds the XAML and binds it to a
 * new RibbonRibEndNodeTabVM. The host asks IsApplicable whether to show the tab, and GroupName
 * gives its heading in English or Russian.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using Fluent;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Логика взаимодействия для RibbonRibEndNodeTab.xaml
    /// </summary>
    internal partial class RibbonRibEndNodeTab : RibbonTabItem, IContextualRibbonTab {
        
        public static readonly Guid IdValue = new Guid("28d07b7f-8b28-4b8d-af32-731144e0fa7a");

        /// <summary>
        /// This has the same value as the edit-mode id in RibbonRibItemTab and RibbonRibTab, so all
        /// three contextual tabs depend on one display mode being enabled.
        /// </summary>
        public static readonly Guid EditModeId = new Guid("f605b07f-66ac-43fc-81cd-b15f0b183cc7");
        
        public Guid Id => IdValue;

        public RibbonRibEndNodeTab() {
            this.InitializeComponent();
            this.DataContext = new RibbonRibEndNodeTabVM();
        }

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "End Node" : "Узел";

        public bool IsApplicable(IVisualObject selectedObject) {
            return IoC.Scene.HasDisplayModeEnabled(EditModeId) && selectedObject is IRibEndNode;
        }
    }
}

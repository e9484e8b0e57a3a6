/*
 * Ribbon tab shown for a selected equipment item on an airway, bound to a RibbonRibItemTabVM.
 * Besides its XAML groups, it takes every registered IExtraUIElement named "RibItemContextual" and
 * splices its group box in before or after the built-in ones. IsApplicable shows it only in the
 * shared edit mode with an IRibItem selected.
 */
namespace BRASAREX.SchemaEditor {
    using BRASAREX.WelmeRen.Common;
    using Fluent;
    using Ninject;
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Логика взаимодействия для RibbonRibItemTab.xaml
    /// </summary>
    internal partial class RibbonRibItemTab : RibbonTabItem, IContextualRibbonTab {
        
        public static readonly Guid IdValue = new Guid("5869326f-b876-4a26-9067-661738b1ac68");

        public static readonly Guid EditModeId = new Guid("f605b07f-66ac-43fc-81cd-b15f0b183cc7");

        public Guid Id => IdValue;

        public RibbonRibItemTab() {
            this.InitializeComponent();
            this.DataContext = new RibbonRibItemTabVM();

            // Apply extra UI
            var extraUIs = IoC.Default.GetAll<IExtraUIElement>()
                .Where(g => g.ElementName == "RibItemContextual")
                .Where(g => g.UI is RibbonGroupBox);
            // The type filter ensures the casts below cannot fail, and no sorting is applied, so
            // placement follows the container's enumeration order.
            foreach (var extra in extraUIs) {
                // Each "Before" item is inserted at index 0, so items A then B end up as B, A,
                // then the original groups. Any other Location value is ignored.
                if (extra.Location == "Before")
                    this._rtiMain.Groups.Insert(0, (RibbonGroupBox)extra.UI);
                else if (extra.Location == "After")
                    this._rtiMain.Groups.Add((RibbonGroupBox)extra.UI);
            }
        }

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "Equipment" : "Объект на выработке";

        public bool IsApplicable(IVisualObject selectedObject) {
            return IoC.Scene.HasDisplayModeEnabled(EditModeId) && selectedObject is IRibItem;
        }
    }
}

/*
 * Ribbon tab shown for a selected airway, bound to a RibbonRibTabVM. Its constructor adds any
 * registered IExtraUIElement group boxes named "RibContextual" before or after the XAML groups.
 * IsApplicable lets the host show the tab only in the shared edit mode with an IRib selected.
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
    /// Логика взаимодействия для RibbonRibTab.xaml
    /// </summary>
    internal partial class RibbonRibTab : RibbonTabItem, IContextualRibbonTab {
        
        public static readonly Guid IdValue = new Guid("df43e7ee-b888-4e2a-bca3-66324ad6804e");

        public static readonly Guid EditModeId = new Guid("f605b07f-66ac-43fc-81cd-b15f0b183cc7");

        public Guid Id {
            get {
                return IdValue;
            }
        }

        public RibbonRibTab() {
            InitializeComponent();
            DataContext = new RibbonRibTabVM();
            
            // Apply extra UI
            var extraUIs = IoC.Default.GetAll<IExtraUIElement>()
                .Where(g => g.ElementName == "RibContextual")
                .Where(g => g.UI is RibbonGroupBox)
                .OrderBy(g => g.OrderIndex);
            // Items are sorted by ascending OrderIndex before insertion. Because each "Before"
            // item goes to index 0, items with OrderIndex 1 and 2 end up as 2, 1, then the
            // built-in groups. "After" items keep ascending order at the end, and other Location
            // values are skipped.
            foreach (var extra in extraUIs) {
                if (extra.Location == "Before")
                    _rtiMain.Groups.Insert(0, (RibbonGroupBox)extra.UI);
                else if (extra.Location == "After")
                    _rtiMain.Groups.Add((RibbonGroupBox)extra.UI);
            }
        }

        public double OrderIndex => 1.0;

        public FrameworkElement UI => this;

        public string GroupName => IoC.LanguageIsEnglish ? "Airway" : "Выработка";

        public bool IsApplicable(IVisualObject selectedObject) {
            return IoC.Scene.HasDisplayModeEnabled(EditModeId) && selectedObject is IRib;
        }
    }
}

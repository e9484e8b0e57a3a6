/*
 * Shows a coordinates panel for a single selected rib (airway) in the object-properties view.
 * IsApplicable hides the section in the NoCoordinates add-rib mode, for non-rib objects, and when
 * the rib has an inner node selected. It also requires exactly one rib in the scene selection.
 * Initialize reads that scene selection, not its argument, to bind a view model. Save returns
 * null, so the section adds no scene command.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using IRib = BRASAREX.WelmeRen.Common.IRib;

namespace BRASAREX.SchemaEditor
{
    partial class RibCoordinatesProps : UserControl, IVisualObjectPropertiesSection
    {
        public RibCoordinatesProps()
        {
            this.InitializeComponent();


        }

        public System.Guid Id =>
                    new System.Guid("2ebbeec3-655a-43e3-a77b-8645fae39290");

        public double OrderIndex => 1;

        public string DisplayName => BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Airway Coordinates" : "Координаты выработки";

        public System.Guid TabId =>
            new System.Guid("cb140a26-98a5-431e-8363-65d54bdb6c96");

        public string TabDisplayName => BRASAREX.WelmeRen.Common.IoC.LanguageIsEnglish ? "Coordinates" : "Координаты";

        public double TabOrderIndex => 10;

        public System.Windows.FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            if (RibOptions.Default.AddRibMode == AddRibModes.NoCoordinates)
            {
                return false;
            }
            if (!(visualObject is IRib rib))
            {
                return false;
            }

            return !rib.HasInnerNodeSelected && this.SelectedRibs.Count() == 1;
        }

        /// <summary>
        /// Re-queried from the scene on every access, so each call sees the current selection.
        /// </summary>
        private IEnumerable<IRib> SelectedRibs => IoC.Scene.SelectedObjects.OfType<IRib>();

        public void RegisterEventHandlers()
        {
        }

        public void Initialize(IVisualObject visualObject)
        {
            var ribs = this.SelectedRibs.ToList();
            if (ribs.Count == 1)
            {
                DataContext = new RibCoordinatesPropsVM(ribs.First());
            }
            else
            {
                // Clearing the context keeps a previous rib's view model from staying bound.
                this.DataContext = null;
            }
        }

        public ISceneCommand Save()
        {
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => true;
    }
}

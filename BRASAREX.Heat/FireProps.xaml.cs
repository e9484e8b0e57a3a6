/*
 * Provides the properties-panel section for scene items whose template is a fire, editing fire
 * power and fire length. Initialize fills the two text boxes from every applicable selected item,
 * and Save writes the values read back from them to each of those same items, so Initialize must
 * run before Save. The section shares its tab with the engine and heater sections.
 */
namespace BRASAREX.Heat {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    
    
    /// <summary>
    /// Interaction logic for FireProps.xaml
    /// </summary>
    internal partial class FireProps : IVisualObjectPropertiesSection {
        
        /// <summary>
        /// Items captured by the last Initialize call; Save writes only to this list, not to the
        /// live selection.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        
        public FireProps() {
            this.InitializeComponent();
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Id" />
        public Guid Id {
            get {
                return new Guid("ebfafbf9-f427-4f2d-86a4-b9bd1e147217");
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.OrderIndex" />
        public double OrderIndex {
            get {
                // The order index is -1, lower than the 1 used by the engine and heater sections
                // on the same tab.
                return -1D;
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.DisplayName" />
        public string DisplayName {
            get {
                if (IoC.LanguageIsEnglish) {
                    return "Fire";
                }
                return "Пожар";
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.TabId" />
        public Guid TabId {
            get {
                return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.TabDisplayName" />
        public string TabDisplayName {
            get {
                return IoC.Language.Text(CommonUITextModule.CommonId);
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.TabOrderIndex" />
        public double TabOrderIndex {
            get {
                return 1D;
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.UI" />
        public FrameworkElement UI {
            get {
                return this;
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.IsApplicable" />
        public bool IsApplicable(IVisualObject visualObject) {
            IRibItem ribItem = (visualObject as IRibItem);
            if ((ribItem == null)) {
                return false;
            }
            // Only an IRibItem whose Template is a Fire qualifies; any other object, including
            // null, gives false.
            if ((ribItem.Template is Fire)) {
                return true;
            }
            return false;
        }
        
        private IEnumerable<IRibItem> SelectedRibItems {
            get {
                // The deferred query filters the scene's current selection each time it is read,
                // keeping only items that pass IsApplicable.
                return IoC.Scene.SelectedObjects.Where(new Func<IVisualObject, Boolean>(this.IsApplicable)).OfType<IRibItem>();
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.RegisterEventHandlers" />
        public void RegisterEventHandlers() {
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Initialize" />
        public void Initialize(IVisualObject visualObject) {
            if ((visualObject == null)) {
                throw new ArgumentNullException("visualObject");
            }
            // The earlier list is cleared before the current selection is taken, so items from a
            // previous call are not saved.
            this._editedRibItems.Clear();
            this._editedRibItems.AddRange(this.SelectedRibItems);
            // With no fire selected, the boxes are left as they were and Save writes nothing.
            if ((this._editedRibItems.Any() == false)) {
                return;
            }
            // Each box gets all edited items and a per-item getter, so it can show the shared
            // power or length across the selection.
            this._tbPower.Configure(AirHeatEmissionPowerQuantity.IdValue, this._editedRibItems.Cast<IVisualObject>(), ((ribItem) => RibItemHeatProperties.FirePower(((IRibItem)(ribItem)))), 0.1D);
            this._tbLength.Configure(RibLengthQuantity.IdValue, this._editedRibItems.Cast<IVisualObject>(), ((ribItem) => RibItemHeatProperties.FireLength(((IRibItem)(ribItem)))), 0.1D);
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Save" />
        public ISceneCommand Save() {
            // Both boxes are read once per item, and the same power and length are written to
            // every edited item.
            for (Int32 j = 0; (j < this._editedRibItems.Count); j = (j + 1)) {
                IRibItem ribItem = this._editedRibItems[j];
                this._tbPower.ReadValue(AirHeatEmissionPowerQuantity.IdValue, false, ((power) => {
                    RibItemHeatProperties.SetFirePower(ribItem, power.Value);
                }));
                this._tbLength.ReadValue(RibLengthQuantity.IdValue, false, ((length) => {
                    RibItemHeatProperties.SetFireLength(ribItem, length.Value);
                }));
            }
            // The properties are set directly on the items, and null is returned in place of a
            // command.
            return null;
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.PanelIsVisible" />
        public Boolean PanelIsVisible { get; set; }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.IsResizable" />
        public Boolean IsResizable {
            get {
                return false;
            }
        }
    }
}

/*
 * Provides the properties-panel section for scene items whose template is a heater, editing one
 * value, the heater power. Initialize loads the power of every applicable selected item into a
 * single text box, and Save writes the value read back from it to each of those items, so Save
 * acts only on what the last Initialize collected. The section uses the same tab as the engine and
 * fire sections.
 */
namespace BRASAREX.Heat {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    
    
    /// <summary>
    /// Interaction logic for HeaterProps.xaml
    /// </summary>
    internal partial class HeaterProps : IVisualObjectPropertiesSection {
        
        /// <summary>
        /// Items captured by the last Initialize call; Save writes to this list rather than to the
        /// current selection.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        
        public HeaterProps() {
            this.InitializeComponent();
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Id" />
        public Guid Id {
            get {
                return new Guid("8a278bb0-455e-4591-8634-2fb9bafb5cd5");
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.OrderIndex" />
        public double OrderIndex {
            get {
                return 1D;
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.DisplayName" />
        public string DisplayName {
            get {
                if (IoC.LanguageIsEnglish) {
                    return "Heater";
                }
                return "Калорифер";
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
            // Only an IRibItem whose Template is a Heater qualifies; any other object, including
            // null, gives false.
            IRibItem ribItem = (visualObject as IRibItem);
            if ((ribItem == null)) {
                return false;
            }
            if ((ribItem.Template is Heater)) {
                return true;
            }
            return false;
        }
        
        private IEnumerable<IRibItem> SelectedRibItems {
            get {
                // The deferred query filters the scene's current selection again on each read,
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
            // Clearing before refilling drops items from an earlier call, so they are not written
            // by a later Save.
            this._editedRibItems.Clear();
            this._editedRibItems.AddRange(this.SelectedRibItems);
            // With no heater selected, the box is left as it was and Save has nothing to write.
            if ((this._editedRibItems.Any() == false)) {
                return;
            }
            // The box gets all edited items and a getter for each item's power, so it can show the
            // power they share.
            this._tbPower.Configure(AirHeatEmissionPowerQuantity.IdValue, this._editedRibItems.Cast<IVisualObject>(), ((ribItem) => RibItemHeatProperties.HeaterPower(((IRibItem)(ribItem)))), 0.1D);
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Save" />
        public ISceneCommand Save() {
            // The box is read once per item, and the same power is written to every edited heater.
            for (Int32 j = 0; (j < this._editedRibItems.Count); j = (j + 1)) {
                IRibItem ribItem = this._editedRibItems[j];
                this._tbPower.ReadValue(AirHeatEmissionPowerQuantity.IdValue, false, ((power) => {
                    RibItemHeatProperties.SetHeaterPower(ribItem, power.Value);
                }));
            }
            // The power is set directly on the items, and null is returned in place of a command.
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

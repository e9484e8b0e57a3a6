/*
 * Provides the properties-panel section for scene items whose template is a combustion engine.
 * Initialize collects every applicable selected item and loads their heat of combustion, fuel
 * consumption, power, irregularity factor and oxygen-consumption flag into the controls, leaving a
 * control blank where the items disagree. Save then writes the values read from the controls back
 * to each collected item, so Initialize must run first. Three extra buttons open dictionary forms
 * that fill a text box with a chosen standard value.
 */
namespace BRASAREX.Heat {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using BRASAREX.AirflowProperties;
    using BRASAREX.WelmeRen.Common;
    
    
    /// <summary>
    /// Interaction logic for CombustionEngineProps.xaml
    /// </summary>
    internal partial class CombustionEngineProps : IVisualObjectPropertiesSection {
        
        /// <summary>
        /// Идентификатор словаря "Удельная теплота сгорания топлива"
        /// </summary>
        public readonly Guid HeatOfCombustionDictionaryId = new Guid("2887f26d-d520-4972-b56e-27b02881af2e");
        
        /// <summary>
        /// Идентификатор словаря "Расход топлива"
        /// </summary>
        public readonly Guid FuelConsumptionDictionaryId = new Guid("b6e6f34d-55f5-49a7-8e80-17ae4411cd57");
        
        /// <summary>
        /// Идентификатор словаря "Мощность двигателя"
        /// </summary>
        public readonly Guid EnginePowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");
        
        /// <summary>
        /// Items loaded by the last Initialize call and written by Save; Save works only on this
        /// list, not on the live selection, so the two stay consistent even if the selection
        /// changes in between.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();
        
        public CombustionEngineProps() {
            this.InitializeComponent();
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Id" />
        public Guid Id {
            // A new Guid is built on each call, but its value never changes, so the section keeps
            // a fixed identity.
            get {
                return new Guid("3f079c40-5d12-424e-b48c-97298cf74964");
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
                    return "Combustion Engine";
                }
                return "Двигатель внутреннего сгорания";
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.TabId" />
        public Guid TabId {
            // The same tab identifier is used by the fire and heater sections, so all three
            // sections appear on one shared tab.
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
            // An object qualifies only if it is an IRibItem and its Template is a
            // CombustionEngine; any other object, including null, gives false.
            IRibItem ribItem = (visualObject as IRibItem);
            if ((ribItem == null)) {
                return false;
            }
            if ((ribItem.Template is CombustionEngine)) {
                return true;
            }
            return false;
        }
        
        private IEnumerable<IRibItem> SelectedRibItems {
            get {
                // The query is deferred, so each read filters the scene's current selection again;
                // OfType then narrows the items that passed IsApplicable to IRibItem.
                return IoC.Scene.SelectedObjects.Where(new Func<IVisualObject, Boolean>(this.IsApplicable)).OfType<IRibItem>();
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.RegisterEventHandlers" />
        public void RegisterEventHandlers() {
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Initialize" />
        public void Initialize(IVisualObject visualObject) {
            // The argument is only checked for null; the section edits every applicable selected
            // item, not just this object.
            if ((visualObject == null)) {
                throw new ArgumentNullException("visualObject");
            }
            // Clearing first drops the items from any earlier call, so a stale item is never
            // saved.
            this._editedRibItems.Clear();
            this._editedRibItems.AddRange(this.SelectedRibItems);
            // With no applicable item selected, the controls are left as they were and Save will
            // loop over nothing.
            if ((this._editedRibItems.Any() == false)) {
                return;
            }
            IRibItem firstRibItem = this._editedRibItems.First();
            // Each text box gets the edited items and a getter that reads the value from one item,
            // so the box can show the value shared by all items.
            this._tbHeatOfCombustion.Configure(FuelHeatOfCombustionQuantity.IdValue, this._editedRibItems.Cast<IVisualObject>(), ((ribItem) => RibItemHeatProperties.EngineHeatOfCombustion(((IRibItem)(ribItem)))), 0.1D);
            this._tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, this._editedRibItems.Cast<IRibItem>(), ((ribItem) => RibItemHeatProperties.EngineFuelConsumptionPerKwh(((IRibItem)(ribItem)))), 0.1D);
            this._tbPower.Configure(EnginePowerQuantity.IdValue, this._editedRibItems.Cast<IVisualObject>(), ((ribItem) => RibItemHeatProperties.EnginePower(((IRibItem)(ribItem)))), 0.1D);
            // Items count as agreeing when each factor is within 0.001 of the first item's; for
            // example 0.85 and 0.8504 agree and the box shows 85 (the stored fraction times 100),
            // while 0.85 and 0.90 leave the box empty.
            if (this._editedRibItems.All(((i) => (Math.Abs((RibItemHeatProperties.EngineIrregularityFactor(i) - RibItemHeatProperties.EngineIrregularityFactor(firstRibItem))) < 0.001)))) {
                this._tbIrregularityFactor.SetSelectedValue((RibItemHeatProperties.EngineIrregularityFactor(firstRibItem) * 100D));
            }
            else {
                this._tbIrregularityFactor.SetSelectedValue(null);
            }
            // The checkbox shows the common flag when all items agree; otherwise null puts it in
            // the indeterminate state, which Save treats as "leave unchanged".
            if (this._editedRibItems.All(((i) => (RibItemHeatProperties.EngineConsumesOxygen(i) == RibItemHeatProperties.EngineConsumesOxygen(firstRibItem))))) {
                this._cbConsumesOxygen.IsChecked = RibItemHeatProperties.EngineConsumesOxygen(firstRibItem);
            }
            else {
                this._cbConsumesOxygen.IsChecked = null;
            }
        }
        
        /// <inheritdoc cref="IVisualObjectPropertiesSection.Save" />
        public ISceneCommand Save() {
            // Each control is read once per item, and the same read values are written to every
            // edited item.
            for (Int32 j = 0; (j < this._editedRibItems.Count); j = (j + 1)) {
                IRibItem ribItem = this._editedRibItems[j];
                this._tbHeatOfCombustion.ReadValue(FuelHeatOfCombustionQuantity.IdValue, false, ((heatOfCombustion) => {
                    RibItemHeatProperties.SetEngineHeatOfCombustion(ribItem, heatOfCombustion.Value);
                }));
                this._tbFuelConsumption.ReadValue(FuelConsumptionQuantity.IdValue, false, ((consumption) => {
                    RibItemHeatProperties.SetEngineFuelConsumptionPerKilowattHour(ribItem, consumption.Value);
                }));
                this._tbPower.ReadValue(EnginePowerQuantity.IdValue, false, ((power) => {
                    RibItemHeatProperties.SetEnginePower(ribItem, power.Value);
                }));
                // The text is parsed first; an empty box (mixed values) or an invalid value writes
                // nothing, so each item keeps its own factor.
                this._tbIrregularityFactor.ReadSelectedValueFromText();
                if ((this._tbIrregularityFactor.SelectedValue != null && this._tbIrregularityFactor.SelectedValueIsValid())) {
                    // The box holds a percentage, so it is divided by 100 before storing; for
                    // example 85 entered becomes 0.85.
                    RibItemHeatProperties.SetEngineIrregularityFactor(ribItem, (this._tbIrregularityFactor.SelectedValue.Value / 100D));
                }
                if ((this._cbConsumesOxygen.IsChecked != null)) {
                    // Inside this branch the right-hand side is true, so the comparison yields the
                    // checkbox's checked state.
                    RibItemHeatProperties.SetEngineConsumesOxygen(ribItem, this._cbConsumesOxygen.IsChecked.GetValueOrDefault() == (true & this._cbConsumesOxygen.IsChecked != null));
                }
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
        
        private void TbHeatOfCombustionExtraButtonClick(Object sender, EventArgs e) {
            // Opens the heat-of-combustion dictionary with a localized title, the heat viewer
            // module's licence key and a formatter for the quantity; a null result means no value
            // was chosen.
            Double? value = ElementDictionaryForm.DoubleValue((IoC.LanguageIsEnglish ? "Specific Heat of Combustion" : "Удельная теплота сгорания топлива"), this.HeatOfCombustionDictionaryId, ModuleInfoBase.ModuleLicenseKey(HeatViewerModule.IdValue), new QuantityDictionaryElementFormatter(FuelHeatOfCombustionQuantity.IdValue));
            if ((value == null)) {
                return;
            }
            // The chosen value replaces the text box contents; nothing reaches the items until
            // Save runs.
            this._tbHeatOfCombustion.Configure(FuelHeatOfCombustionQuantity.IdValue, value);
        }
        
        private void TbFuelConsumptionExtraButtonClick(Object sender, EventArgs e) {
            // Same flow as the heat-of-combustion button, using the fuel-consumption dictionary
            // and its quantity.
            Double? value = ElementDictionaryForm.DoubleValue((IoC.LanguageIsEnglish ? "Brake specific fuel consumption" : "Удельный расход топлива"), this.FuelConsumptionDictionaryId, ModuleInfoBase.ModuleLicenseKey(HeatViewerModule.IdValue), new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if ((value == null)) {
                return;
            }
            this._tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, value);
        }
        
        private void TbPowerExtraButtonClick(Object sender, EventArgs e) {
            // Same flow again for the engine-power dictionary; a cancelled form leaves the power
            // box unchanged.
            Double? value = ElementDictionaryForm.DoubleValue((IoC.LanguageIsEnglish ? "Engine Power" : "Номинальная мощность двигателя"), this.EnginePowerDictionaryId, ModuleInfoBase.ModuleLicenseKey(HeatViewerModule.IdValue), new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));
            if ((value == null)) {
                return;
            }
            this._tbPower.Configure(EnginePowerQuantity.IdValue, value);
        }
    }
}

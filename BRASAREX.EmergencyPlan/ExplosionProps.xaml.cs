/*
 * Property panel section for rib items whose template is an explosion location. Initialize reads
 * the explosion settings of the first applicable selected item into option lists, dependency
 * properties and paired input controls, and Save writes the panel's values back to every
 * applicable selected item. Most numeric and check settings exist in two controls, and Save
 * chooses which copy to read from the selected algorithm or setup type. The _isLoaded flag, shared
 * by Initialize and OnSelectedValueChanged, keeps values set during loading from triggering saves.
 * Outside loading, each control edit runs UpdateCalculatedInitialPressure, which saves and raises
 * ChangeExplosionSettingsEventId.
 */
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;
using Point = System.Windows.Point;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.EmergencyPlan
{
    internal partial class ExplosionProps : IVisualObjectPropertiesSection
    {
        public ExplosionProps()
        {
            // Creates the named controls from the XAML part of this class; Initialize and the Save
            // helpers use them, so this must run before either.
            InitializeComponent();
        }

        /// <summary>
        /// The four lists are item sources filled by Initialize. Each holds the alternatives to the
        /// stored choice, followed by the stored value itself. Each is cleared on every load that
        /// finds an applicable item, so repeated loads don't pile up entries.
        /// </summary>
        public ObservableCollection<ExplosiveMixtureTypeBase> ExplosiveMixtureTypes { get; } = new ObservableCollection<ExplosiveMixtureTypeBase>();
        public ObservableCollection<ExplosionAlgorithmTypeBase> ExplosionAlgorithmTypes { get; } = new ObservableCollection<ExplosionAlgorithmTypeBase>();
        public ObservableCollection<StandartAlgorithmExplosionSetupTypeBase> StandartAlgorithmExplosionSetupTypes { get; } = new ObservableCollection<StandartAlgorithmExplosionSetupTypeBase>();
        public ObservableCollection<StandartAlgorithmExplosionSetupTypeBase> CalculatorAlgorithmExplosionSetupTypes { get; } = new ObservableCollection<StandartAlgorithmExplosionSetupTypeBase>();
        /// <summary>
        /// Shell event raised by UpdateCalculatedInitialPressure after each save triggered from
        /// this panel, so listeners can react to changed explosion settings.
        /// </summary>
        public static readonly Guid ChangeExplosionSettingsEventId = Guid.Parse("7A83C51A-36A6-4153-92F0-17B03C2F52C1");

        /// <summary>
        /// Содержит выбранный в выпадающем списке тип взрыва (структуру)
        /// </summary>
        public static readonly DependencyProperty SelectedExplosiveMixtureTypeProperty = DependencyProperty.Register("SelectedExplosiveMixtureType", typeof(ExplosiveMixtureTypeBase), typeof(ExplosionProps), new PropertyMetadata(null, PropertyChangedCallback));
        /// <summary>
        /// Setting this through the dependency property runs PropertyChangedCallback, which
        /// recomputes IsExplosivesMixtureType from the new mixture type.
        /// </summary>
        public ExplosiveMixtureTypeBase SelectedExplosiveMixtureType
        {
            get { return (ExplosiveMixtureTypeBase)GetValue(SelectedExplosiveMixtureTypeProperty); }
            set { SetValue(SelectedExplosiveMixtureTypeProperty, value); }
        }

        /// <summary>
        /// Registered with PropertyChangedCallback3, so each change goes through
        /// SelectedCalculatorAlgorithmExplosionSetupTypeChanged. That method throws for a non-null
        /// type other than the gas, matter or energy setup.
        /// </summary>
        public static readonly DependencyProperty SelectedCalculatorAlgorithmExplosionSetupTypeProperty = DependencyProperty.Register("SelectedCalculatorAlgorithmExplosionSetupType", typeof(StandartAlgorithmExplosionSetupTypeBase), typeof(ExplosionProps), new PropertyMetadata(null, PropertyChangedCallback3));

        public StandartAlgorithmExplosionSetupTypeBase SelectedCalculatorAlgorithmExplosionSetupType
        {
            get { return (StandartAlgorithmExplosionSetupTypeBase)GetValue(SelectedCalculatorAlgorithmExplosionSetupTypeProperty); }
            set { SetValue(SelectedCalculatorAlgorithmExplosionSetupTypeProperty, value); }
        }

        /// <summary>
        /// Both static callbacks cast the sender to ExplosionProps; they are registered only on
        /// this class's own properties, so the cast holds.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ExplosionProps)d).SelectedExplosiveMixtureTypeChanged();
        }

        private static void PropertyChangedCallback3(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ExplosionProps)d).SelectedCalculatorAlgorithmExplosionSetupTypeChanged();
        }

        /// <summary>
        /// Содержит выбранный в выпадающем списке тип метода расчета взрыва
        /// </summary>
        public static readonly DependencyProperty SelectedExplosionAlgorithmTypeProperty = DependencyProperty.Register("SelectedExplosionAlgorithmType", typeof(ExplosionAlgorithmTypeBase), typeof(ExplosionProps));
        /// <summary>
        /// Has no change callback; Save reads it, and a percussion-wave type there selects the
        /// second pressure box and the first mass and heat boxes.
        /// </summary>
        public ExplosionAlgorithmTypeBase SelectedExplosionAlgorithmType { get { return (ExplosionAlgorithmTypeBase)GetValue(SelectedExplosionAlgorithmTypeProperty); } set { SetValue(SelectedExplosionAlgorithmTypeProperty, value); } }

        /// <summary>
        /// Defaults to false. Both SelectedExplosiveMixtureTypeChanged and
        /// SelectedCalculatorAlgorithmExplosionSetupTypeChanged set it, so whichever runs last
        /// decides its value.
        /// </summary>
        public static readonly DependencyProperty IsExplosivesMixtureTypeProperty = DependencyProperty.Register("IsExplosivesMixtureType", typeof(bool), typeof(ExplosionProps), new PropertyMetadata(false));

        public bool IsExplosivesMixtureType
        {
            get
            {
                return (bool)GetValue(IsExplosivesMixtureTypeProperty);
            }

            set
            {
                SetValue(IsExplosivesMixtureTypeProperty, value);
            }
        }

        /// <summary>
        /// No callback either; Save treats a matter setup here as the standard algorithm and then
        /// reads the second unused-ribs check box.
        /// </summary>
        public static readonly DependencyProperty SelectedStandardAlgorithmExplosionSetupTypeProperty = DependencyProperty.Register("SelectedStandardAlgorithmExplosionSetupType", typeof(StandartAlgorithmExplosionSetupTypeBase), typeof(ExplosionProps));
        public StandartAlgorithmExplosionSetupTypeBase SelectedStandardAlgorithmExplosionSetupType
        {
            get { return (StandartAlgorithmExplosionSetupTypeBase)GetValue(SelectedStandardAlgorithmExplosionSetupTypeProperty); }
            set { SetValue(SelectedStandardAlgorithmExplosionSetupTypeProperty, value); }
        }

        #region Свойства IVisualObjectPropertiesSection

        public Guid Id => Guid.Parse("B261C185-5DF4-4B1C-9A7F-B9C4059E1A45");
        public double OrderIndex => 000;

        /// <summary>
        /// Only the section title is switched on the language flag; the tab name comes from the
        /// language service's text for the common module id.
        /// </summary>
        public string DisplayName => IoC.LanguageIsEnglish ? "Explosion" : "Параметры взрыва";

        public Guid TabId => Guid.Parse("625D4B52-9CAD-457A-8D07-2078C2BA4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        /// <summary>
        /// A visual object qualifies only if it is a rib item whose template is an
        /// ExplosionLocation; SelectedRibItems reuses this test to filter the scene selection.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            var ribItem = visualObject as IRibItem;
            if (ribItem == null)
            {
                return false;
            }

            var location = ribItem.Template as ExplosionLocation;
            return location != null;
        }

        #endregion Свойства IVisualObjectPropertiesSection

        /// <summary>
        /// Rib items the panel edits, rebuilt from the scene selection on each Initialize. Save
        /// writes to every one of them, while the shown values come only from the first.
        /// </summary>
        private readonly List<IRibItem> _editedRibItems = new List<IRibItem>();

        /// <summary>
        /// Evaluated on each access, so it reflects the scene selection at the moment Initialize
        /// copies it into _editedRibItems.
        /// </summary>
        private IEnumerable<IRibItem> SelectedRibItems => IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();

        /// <summary>
        /// Dictionary id passed to the heat-of-combustion picker that opens from the extra button
        /// of the heat box.
        /// </summary>
        public readonly Guid HeatOfCombustionDictionaryId = Guid.Parse("2887f26d-d520-4972-b56e-27b02881af2e");

        /// <summary>
        /// These quantity ids are used both when configuring and when reading the mass and heat
        /// boxes, so a value is shown and read back in the same quantity.
        /// </summary>
        private readonly Guid ExplosiveMassQuantityId = Guid.Parse("B6CFE526-A33D-40A9-97F4-B8822A15F249");
        private readonly Guid FuelHeatOfCombustionQuantityId = Guid.Parse("CBBDA9CB-6EEA-43F1-B674-C5429D77F13C");

        /// <summary>
        /// True only while Initialize fills the controls; OnSelectedValueChanged ignores changes
        /// while it is set, so loading doesn't save half-filled values.
        /// </summary>
        bool _isLoaded;

        #region IVisualObjectPropertiesSection

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// The argument is only checked for null; the items to edit come from the scene's current
        /// selection, filtered by IsApplicable.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }
            _editedRibItems.Clear();
            _editedRibItems.AddRange(SelectedRibItems);
            // With no applicable selection, the lists and controls keep their previous content and
            // _isLoaded is not changed.
            if (!_editedRibItems.Any())
            {
                return;
            }

            _isLoaded = true;
            var ribItem = _editedRibItems.First();
            ExplosionAlgorithmTypes.Clear();
            CalculatorAlgorithmExplosionSetupTypes.Clear();
            StandartAlgorithmExplosionSetupTypes.Clear();
            ExplosiveMixtureTypes.Clear();

            // Setting this runs its change callback, which sets IsExplosivesMixtureType from the
            // calculator setup. The mixture type set later can override it, and the check after
            // the controls are filled sets true again for the matter setup.
            SelectedCalculatorAlgorithmExplosionSetupType = RibItemProperties.CalculatorAlgorithmExplosionSetupType(ribItem);

            // The list gets the types other than the stored one, then the stored instance last;
            // for a stored gas setup it becomes matter, energy, gas. Adding the stored instance
            // keeps the current selection an item of the list. A stored type outside the three
            // branches yields a one-item list.
            if (SelectedCalculatorAlgorithmExplosionSetupType is StandartAlgorithmExplosionGasSetupType)
            {
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionMatterSetupType());
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionEnergySetupType());
            }
            else if (SelectedCalculatorAlgorithmExplosionSetupType is StandartAlgorithmExplosionMatterSetupType)
            {
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionGasSetupType());
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionEnergySetupType());
            }
            else if (SelectedCalculatorAlgorithmExplosionSetupType is StandartAlgorithmExplosionEnergySetupType)
            {
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionGasSetupType());
                CalculatorAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionMatterSetupType());
            }
            CalculatorAlgorithmExplosionSetupTypes.Add(SelectedCalculatorAlgorithmExplosionSetupType);

            // The standard algorithm offers only energy and matter setups; any other stored type
            // appears alone.
            SelectedStandardAlgorithmExplosionSetupType = RibItemProperties.StandardAlgorithmExplosionSetupType(ribItem);

            if (SelectedStandardAlgorithmExplosionSetupType is StandartAlgorithmExplosionEnergySetupType)
            {
                StandartAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionMatterSetupType());
            }
            else if (SelectedStandardAlgorithmExplosionSetupType is StandartAlgorithmExplosionMatterSetupType)
            {
                StandartAlgorithmExplosionSetupTypes.Add(new StandartAlgorithmExplosionEnergySetupType());
            }
            StandartAlgorithmExplosionSetupTypes.Add(SelectedStandardAlgorithmExplosionSetupType);

            // Same pattern for the algorithm: percussion-wave and standard each offer the other as
            // the alternative.
            SelectedExplosionAlgorithmType = RibItemProperties.ExplosionAlgorithmType(ribItem);
            if (SelectedExplosionAlgorithmType is PercussionWaveExplosionAlgorithmType)
            {
                ExplosionAlgorithmTypes.Add(new StandartExplosionAlgorithmType());
            }
            else if (SelectedExplosionAlgorithmType is StandartExplosionAlgorithmType)
            {
                ExplosionAlgorithmTypes.Add(new PercussionWaveExplosionAlgorithmType());
            }
            ExplosionAlgorithmTypes.Add(SelectedExplosionAlgorithmType);

            // Methane and methane with coal dust each offer the other; any other stored mixture
            // appears as the only item.
            SelectedExplosiveMixtureType = RibItemProperties.ExplosiveMixtureType(ribItem);
            if (SelectedExplosiveMixtureType is MethaneExplosiveMixtureType)
            {
                ExplosiveMixtureTypes.Add(new MethaneAndCoalDustExplosiveMixtureType());
            }
            else if (SelectedExplosiveMixtureType is MethaneAndCoalDustExplosiveMixtureType)
            {
                ExplosiveMixtureTypes.Add(new MethaneExplosiveMixtureType());
            }
            ExplosiveMixtureTypes.Add(SelectedExplosiveMixtureType);

            var distance = RibItemProperties.CombustibleMixtureAirDistance(ribItem);
            CombustibleMixtureAirDistance.SetSelectedValue(distance);

            // Each setting is loaded into both copies of its control, so whichever copy the chosen
            // algorithm or setup shows starts with the stored value.
            UIControlHelpers.Configure(_tbByInitialPressure, ExplosionPressureQuantity.IdValue, RibItemProperties.ExplosionInitialPressure(ribItem));
            UIControlHelpers.Configure(_tbByInitialPressure2, ExplosionPressureQuantity.IdValue, RibItemProperties.ExplosionInitialPressure(ribItem));

            _cbConsiderNotUsedRibs.IsChecked = RibItemProperties.DistributeExplosionWaveViaUnusedRibs(ribItem);
            _cbConsiderNotUsedRibs2.IsChecked = RibItemProperties.DistributeExplosionWaveViaUnusedRibs(ribItem);

            _cbRecalculateCombustibleMixture.IsChecked = RibItemProperties.RecalculateCombustibleMixture(ribItem);
            _cbRecalculateCombustibleMixture2.IsChecked = RibItemProperties.RecalculateCombustibleMixture(ribItem);

            UIControlHelpers.Configure(_tbHeatOfCombustion, FuelHeatOfCombustionQuantityId, RibItemProperties.HeatOfCombustion(ribItem));
            UIControlHelpers.Configure(_tbHeatOfCombustion2, FuelHeatOfCombustionQuantityId, RibItemProperties.HeatOfCombustion(ribItem));

            UIControlHelpers.Configure(_explosivesMass, ExplosiveMassQuantityId, RibItemProperties.ExplosivesMass(ribItem));
            UIControlHelpers.Configure(_explosivesMass2, ExplosiveMassQuantityId, RibItemProperties.ExplosivesMass(ribItem));

            // Overrides the value left by the mixture-type callback: a matter calculator setup
            // always ends the load with IsExplosivesMixtureType true, whatever the mixture.
            if (SelectedCalculatorAlgorithmExplosionSetupType is StandartAlgorithmExplosionMatterSetupType)
            {
                IsExplosivesMixtureType = true;
            }

            // The flag is cleared before the save below, so that save and the change event
            // happen at most once per load rather than once per control.
            _isLoaded = false;

            // With a single location, this writes the loaded values straight back to it and raises
            // the change event. A multi-selection is left as stored until the user edits a value.
            if (_editedRibItems.Count == 1)
            {
                UpdateCalculatedInitialPressure();
            }
        }

        /// <summary>
        /// Reads the second pressure box for the percussion-wave algorithm and the first otherwise;
        /// an empty or invalid box leaves the stored pressure unchanged.
        /// </summary>
        private void SaveExplosionInitialPressure(IRibItem ribItem, bool isPercussionWaveExplosionAlgorithm)
        {
            var smartNumericTextBox = isPercussionWaveExplosionAlgorithm ? _tbByInitialPressure2 : _tbByInitialPressure;
            if (smartNumericTextBox.SelectedValue.HasValue && smartNumericTextBox.SelectedValueIsValid())
            {
                UIControlHelpers.ReadValue(smartNumericTextBox, ExplosionPressureQuantity.IdValue, false, v =>
                    {
                        RibItemProperties.SetExplosionInitialPressure(ribItem, v.Value);
                    });
            }
        }

        /// <summary>
        /// The copy is chosen the other way round from the pressure box: the percussion-wave
        /// algorithm reads _explosivesMass, otherwise _explosivesMass2. Empty or invalid input is
        /// skipped.
        /// </summary>
        private void SaveExplosivesMass(IRibItem ribItem, bool isPercussionWaveExplosionAlgorithm)
        {
            var smartNumericTextBox = isPercussionWaveExplosionAlgorithm ? _explosivesMass : _explosivesMass2;
            if (smartNumericTextBox.SelectedValue.HasValue && smartNumericTextBox.SelectedValueIsValid())
            {
                UIControlHelpers.ReadValue(smartNumericTextBox, ExplosiveMassQuantityId, false, mass =>
                    {
                        RibItemProperties.SetExplosivesMass(ribItem, mass.Value);
                    });
            }
        }

        /// <summary>
        /// Uses the same control choice as SaveExplosivesMass; the setter runs only for a present,
        /// valid value.
        /// </summary>
        private void SaveHeatOfCombustion(IRibItem ribItem, bool isPercussionWaveExplosionAlgorithm)
        {
            var smartNumericTextBox = isPercussionWaveExplosionAlgorithm ? _tbHeatOfCombustion : _tbHeatOfCombustion2;
            if (smartNumericTextBox.SelectedValue.HasValue && smartNumericTextBox.SelectedValueIsValid())
            {
                UIControlHelpers.ReadValue(smartNumericTextBox, FuelHeatOfCombustionQuantityId, false, heat =>
                    {
                        RibItemProperties.SetHeatOfCombustion(ribItem, heat.Value);
                    });
            }
        }

        /// <summary>
        /// Only one distance control exists, so no algorithm flag is needed. A missing or invalid
        /// value keeps the stored distance; a valid one is cast to int before it is written.
        /// </summary>
        private void SaveCombustibleMixtureAirDistance(IRibItem ribItem)
        {
            if (!CombustibleMixtureAirDistance.SelectedValue.HasValue)
            {
                return;
            }

            if (!CombustibleMixtureAirDistance.SelectedValueIsValid())
            {
                return;
            }

            if (CombustibleMixtureAirDistance.SelectedValue != null)
            {
                var distance = (int)CombustibleMixtureAirDistance.SelectedValue;
                RibItemProperties.SetCombustibleMixtureAirDistance(ribItem, distance);
            }
        }

        /// <summary>
        /// The flag is true when the standard setup is the matter type, and then the second check
        /// box is read; otherwise the first is read. An unchecked or indeterminate box is written
        /// as false.
        /// </summary>
        private void SaveDistributeExplosionWaveViaUnusedRibs(IRibItem ribItem, bool isStandartAlgorithmExplosion)
        {
            if (isStandartAlgorithmExplosion)
            {
                RibItemProperties.SetDistributeExplosionWaveViaUnusedRibs(ribItem, _cbConsiderNotUsedRibs2.IsChecked == true);
            }
            else
            {
                RibItemProperties.SetDistributeExplosionWaveViaUnusedRibs(ribItem, _cbConsiderNotUsedRibs.IsChecked == true);
            }
        }

        /// <summary>
        /// The copy is chosen by the calculator setup: matter reads the first check box and energy
        /// the second. Any other setup, including gas or null, stores true without reading a box.
        /// </summary>
        private void SaveRecalculateCombustibleMixture(IRibItem ribItem)
        {
            switch (SelectedCalculatorAlgorithmExplosionSetupType)
            {
                case StandartAlgorithmExplosionMatterSetupType _:
                    RibItemProperties.SetRecalculateCombustibleMixture(ribItem, _cbRecalculateCombustibleMixture.IsChecked == true);
                    break;
                case StandartAlgorithmExplosionEnergySetupType _:
                    RibItemProperties.SetRecalculateCombustibleMixture(ribItem, _cbRecalculateCombustibleMixture2.IsChecked == true);
                    break;
                default:
                    RibItemProperties.SetRecalculateCombustibleMixture(ribItem, true);
                    break;
            }
        }

        public ISceneCommand Save()
        {
            // Both flags are computed once from the panel state and applied to every edited item,
            // so a multi-selection gets identical values wherever the inputs are present and
            // valid.
            var isPercussionWaveExplosionAlgorithm = SelectedExplosionAlgorithmType is PercussionWaveExplosionAlgorithmType;
            var isStandartAlgorithmExplosion = SelectedStandardAlgorithmExplosionSetupType is StandartAlgorithmExplosionMatterSetupType;

            foreach (var ribItem in _editedRibItems)
            {
                SaveExplosionInitialPressure(ribItem, isPercussionWaveExplosionAlgorithm);
                SaveExplosivesMass(ribItem, isPercussionWaveExplosionAlgorithm);
                SaveHeatOfCombustion(ribItem, isPercussionWaveExplosionAlgorithm);

                RibItemProperties.SetExplosionAlgorithmType(ribItem, SelectedExplosionAlgorithmType);

                SaveCombustibleMixtureAirDistance(ribItem);
                SaveDistributeExplosionWaveViaUnusedRibs(ribItem, isStandartAlgorithmExplosion);
                SaveRecalculateCombustibleMixture(ribItem);

                RibItemProperties.SetExplosiveMixtureType(ribItem, SelectedExplosiveMixtureType);
                RibItemProperties.SetStandardAlgorithmExplosionSetupType(ribItem, SelectedStandardAlgorithmExplosionSetupType);
                RibItemProperties.SetCalculatorAlgorithmExplosionSetupType(ribItem, SelectedCalculatorAlgorithmExplosionSetupType);
            }

            // No scene command is returned; the changes have already been written to the items
            // inside the loop.
            return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable => false;

        #endregion IVisualObjectPropertiesSection

        private void SelectedCalculatorAlgorithmExplosionSetupTypeChanged()
        {
            // Null is ignored, so clearing the value leaves IsExplosivesMixtureType as it was.
            if (SelectedCalculatorAlgorithmExplosionSetupType == null)
            {
                return;
            }

            switch (SelectedCalculatorAlgorithmExplosionSetupType)
            {
                case StandartAlgorithmExplosionGasSetupType _:
                case StandartAlgorithmExplosionEnergySetupType _:
                    {
                        IsExplosivesMixtureType = false;

                        break;
                    }

                case StandartAlgorithmExplosionMatterSetupType _:
                    {
                        IsExplosivesMixtureType = true;
                        break;
                    }

                // Any other setup type is rejected with an exception, thrown from the property
                // setter that caused the change.
                default:
                    throw new ArgumentOutOfRangeException(nameof(SelectedCalculatorAlgorithmExplosionSetupType));
            }
        }

        /// <summary>
        /// Метод обработки изменения типа выбранной смеси
        /// </summary>
        private void SelectedExplosiveMixtureTypeChanged()
        {
            // True only for an ExplosivesMixtureType or a type derived from it; methane and
            // coal-dust mixtures give false.
            IsExplosivesMixtureType = SelectedExplosiveMixtureType is ExplosivesMixtureType;
        }

        private void TbHeatOfCombustionExtraButtonClick(object sender, EventArgs e)
        {
            // Opens the dictionary picker for a heat of combustion. If it returns no value,
            // nothing changes; otherwise both heat boxes get the picked value, so either layout
            // shows it.
            var formHeat = ElementDictionaryForm.DoubleValue(
              IoC.LanguageIsEnglish ? "Specific Heat of Combustion" : "Удельная теплота сгорания",
              HeatOfCombustionDictionaryId,
              ModuleLicenseKey(ПозицияМодуль.IdValue),
              new QuantityDictionaryElementFormatter(FuelHeatOfCombustionQuantityId));
            if (!formHeat.HasValue)
            {
                return;
            }

            UIControlHelpers.Configure(_tbHeatOfCombustion, FuelHeatOfCombustionQuantityId, formHeat);
            UIControlHelpers.Configure(_tbHeatOfCombustion2, FuelHeatOfCombustionQuantityId, formHeat);
        }

        private string ModuleLicenseKey(Guid moduleId)
        {
            // Returns an empty string when no activation service is registered. Otherwise it
            // returns the module's own key, falling back to the default key when that is null or
            // empty.
            var activationService = IoC.Default.TryGet<IActivationService>();
            if (activationService == null)
            {
                return "";
            }

            var license = activationService.ModuleLicenseKey(moduleId);
            return !string.IsNullOrEmpty(license) ? license : activationService.DefaultLicenseKey();
        }

        private void OnSelectedValueChanged(object sender, EventArgs e)
        {
            // Edits during Initialize are ignored. Any other change immediately saves all edited
            // items and raises the settings event.
            if (_isLoaded)
            {
                return;
            }

            UpdateCalculatedInitialPressure();
        }

        private void UpdateCalculatedInitialPressure()
        {
            // Saves the whole panel to every edited item before raising
            // ChangeExplosionSettingsEventId, so listeners see the values already written.
            Save();
            IoC.Shell.RaiseShellEvent(ChangeExplosionSettingsEventId);
        }
    }
}

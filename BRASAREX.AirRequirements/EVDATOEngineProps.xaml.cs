/*
 * Edits engine properties of one or more air components in a WPF panel that the host uses through
 * IAirComponentPropsSection. Either public Initialize fills the edited-item list, from the
 * applicable scene selection or from a single component with an owner window, and the private
 * Initialize then loads each field; when the items disagree, a field shows a mixed state ("..."
 * for the description, a null value for the others). Save walks the same list and writes every
 * field that holds a usable value to each item, then calls SaveProperties for it. Which field
 * groups are visible depends on the current calculation method, the scrubber checkbox and the
 * definition-type combo box, so loading refreshes them after the values are set. The dictionary
 * buttons and the engine model dialog change only the fields, and nothing reaches a component
 * until Save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal partial class EVDATOEngineProps : UserControl, IAirComponentPropsSection
    {
        /// <summary>
        /// Static section id returned by Id, which IsApplicable checks against the method's
        /// suppressed section ids.
        /// </summary>
        public static readonly Guid IdValue = new Guid("193c3ec8-8353-4ac4-937c-790e7b97840f");

        /// <summary>
        /// Dictionary ids passed to ElementDictionaryForm.DoubleValue by the extra-button handlers
        /// further down, one per field.
        /// </summary>
        public readonly Guid EnginePowerDictionaryId = new Guid("a996e44c-acd7-4c83-863f-4d981321b680");
        public readonly Guid FuelConsumptionDictionaryId = new Guid("b6e6f34d-55f5-49a7-8e80-17ae4411cd57");
        public readonly Guid SpecificCODictionaryId = new Guid("02e667ab-f4cf-4703-b745-c0203ab29261");
        public readonly Guid SpecificNOxDictionaryId = new Guid("b8ca4e75-576d-4edf-b7b8-b5af8fede56e");
        public readonly Guid VolumeOfCylindersDictionaryId = new Guid("507e2baa-0a9a-4fde-9897-cf74c01fc22b");
        public readonly Guid EngineSpeedDictionaryId = new Guid("59010a11-15c7-4d0d-a219-3cb510aa342d");

        /// <summary>
        /// Components being edited. Each public Initialize clears and refills it, and Save iterates
        /// it, so an empty list makes both loading and saving do nothing.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
        /// <summary>
        /// Calculation method ids under which CheckVisibleCdScrubber hides the scrubber checkbox.
        /// </summary>
        private readonly List<Guid> _availableCalculationMethods = new List<Guid>
        {
            TalnahskoeMethod.IdValue,
            OctyabrskoeMethod.IdValue,
            Galravex1Method.IdValue,
            GorozubovskoeMethod.IdValue,
            KalargonskoeMethod.IdValue,
        };

        public EVDATOEngineProps()
        {
            InitializeComponent();
            // This uses the method current at construction, so Initialize checks again because the
            // method can change between uses of the panel.
            CheckVisibleCdScrubber();
        }

        private void CheckVisibleCdScrubber()
        {
            // Under these calculation methods the scrubber option is hidden and unchecked.
            // Initialize() runs this again after it sets IsChecked from the edited items.
            if (_availableCalculationMethods.Contains(IoC.MethodCalculatingAmountAir))
            {
                _cbScrubber.Visibility = Visibility.Collapsed;
                // Because IsChecked becomes false rather than null, Save writes HasScrubber =
                // false to every edited item while one of these methods is active.
                _cbScrubber.IsChecked = false;
            }
            else
            {
                // This branch shows the checkbox but keeps whatever IsChecked value it already
                // had.
                _cbScrubber.Visibility = Visibility.Visible;
            }
        }

        #region IAirComponentPropsSection -------------------------------------------------------------------------------------------------------

        public Guid Id
        {
            get { return IdValue; }
        }

        public double OrderIndex
        {
            get { return -1; }
        }

        public string DisplayName
        {
            get
            {
                if (IoC.LanguageIsEnglish)
                    return "Combustion Engine";

                return "Двигатель внутреннего сгорания";
            }
        }

        public Guid TabId
        {
            // A new Guid is built on each call, but it always has the same value.
            get { return new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645"); }
        }

        public string TabDisplayName
        {
            get { return IoC.Language.Text(CommonUITextModule.CommonId); }
        }

        public double TabOrderIndex
        {
            get { return 1; }
        }

        public FrameworkElement UI
        {
            get { return this; }
        }

        /// <summary>
        /// Suppression by the active method is checked first, so a suppressed section is rejected
        /// before the object's type is examined; objects that are not IRibItem are never
        /// applicable.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;

            IRibItem ribItem = visualObject as IRibItem;
            if (ribItem == null)
                return false;

            // The rib item is wrapped so that the component overload can decide by TypeId and
            // method.
            return IsApplicable(new RibItemComponent(ribItem));
        }

        public bool IsApplicable(IAirComponent component)
        {
            // A null component throws rather than returning false, unlike a non-rib visual object
            // in the overload above.
            if (component == null)
                throw new ArgumentNullException("component");

            // Applies only to engines, and only under the EVDATO method or a ZalrerenMethod.
            return component.TypeId == Engine.IdValue && (
                                                             AirService.Default.MethodId == EVDATOMethod.IdValue ||
                                                             AirService.Default.Method() is ZalrerenMethod);
        }

        public IEnumerable<RibItemComponent> SelectedComponents
        {
            get
            {
                // This is evaluated lazily, so each enumeration reads the scene selection again
                // and wraps each item in a new RibItemComponent; Initialize takes a snapshot of it
                // with AddRange.
                return
                    IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>().Select(i => new RibItemComponent(i));
            }
        }

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Null after the scene path of Initialize; SelectEngineModel then falls back to the
        /// shell's dialog owner.
        /// </summary>
        public Window OwnerWindow { get; private set; }

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException("visualObject");

            // The scrubber check runs here before loading and runs again inside the private
            // Initialize after IsChecked is set.
            CheckVisibleCdScrubber();
            OwnerWindow = null;
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);
            Initialize();
        }

        /// <summary>
        /// This path edits only the given component and does not call IsApplicable on it.
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            OwnerWindow = ownerWindow;
            _editedItems.Clear();
            _editedItems.Add(component);
            Initialize();
        }

        private void Initialize()
        {
            // With nothing to edit, every field keeps the values from the previous load.
            if (!_editedItems.Any())
                return;

            IAirComponent firstItem = _editedItems.First();

            // The description is shown only when all items match; otherwise "...", which Save
            // treats as "leave unchanged".
            if (_editedItems.All(i => AirComponentProps.Description(i) == AirComponentProps.Description(firstItem)))
                _tbDescription.Text = AirComponentProps.Description(firstItem);
            else
                _tbDescription.Text = "...";

            // Each numeric box receives the whole edited list and a per-item getter; the same call
            // pattern repeats for the other quantity boxes below.
            _tbPower.Configure(EnginePowerQuantity.IdValue, _editedItems,
                               i => AirComponentProps.EnginePower(i,95), 0.01);
            _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, _editedItems,
                                         i => AirComponentProps.FuelConsumption(i), 0.01);
            _tbInitialO2C.Configure(GasConcentrationQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.InitialO2C(i), 0.01);

            // Items within 0.1 of the first item's stored value count as equal. The value is
            // divided by 60 for display and multiplied by 60 again in Save, so a stored 1800 shows
            // as 30. If the items differ, the box is left empty.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.DutyCycle(i) - AirComponentProps.DutyCycle(firstItem)) < 0.1))
                _tbDutyCycle.SetSelectedValue(AirComponentProps.DutyCycle(firstItem) / 60.0);
            else
                _tbDutyCycle.SetSelectedValue(null);

            if (_editedItems.All(i => Math.Abs(AirComponentProps.LocalPeriod(i) - AirComponentProps.LocalPeriod(firstItem)) < 0.1))
                _tbLocalPeriod.SetSelectedValue(AirComponentProps.LocalPeriod(firstItem) / 60.0);
            else
                _tbLocalPeriod.SetSelectedValue(null);

            // When all items share a type that is neither Measurement nor Design, no case matches
            // and the previous SelectedIndex stays.
            if (_editedItems.All(i => AirComponentProps.DefinitionType(i) == AirComponentProps.DefinitionType(firstItem)))
            {
                switch (AirComponentProps.DefinitionType(firstItem))
                {
                    case DefinitionTypes.Measurement:
                        _cbDefinitionType.SelectedIndex = 0;
                        break;
                    case DefinitionTypes.Design:
                        _cbDefinitionType.SelectedIndex = 1;
                        break;
                }
            }
            else
            {
                // Index -1 shows no selection, and Save then leaves every item's definition type
                // unchanged.
                _cbDefinitionType.SelectedIndex = -1;
            }
            // The handler is called directly so that the Measurement and Design groups match the
            // index even when setting it raised no change event.
            CbDefinitionTypeSelectionChanged(this, null);

            _tbCOEmission.Configure(FuelConsumptionQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.COSpecificEmission(i), 0.0001);
            _tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.NOxSpecificEmission(i), 0.0001);
            _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.VolumeOfCylinders(i), 0.0001);
            _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.RotationSpeed(i), 0.01);

            // Mixed scrubber flags give a null (indeterminate) checkbox, which Save skips.
            if (_editedItems.All(i => AirComponentProps.HasScrubber(i) == AirComponentProps.HasScrubber(firstItem)))
                _cbScrubber.IsChecked = AirComponentProps.HasScrubber(firstItem);
            else
                _cbScrubber.IsChecked = null;
            // This must follow the IsChecked assignment, because under the listed methods it
            // overrides the loaded flag with false.
            CheckVisibleCdScrubber();
            // Called last so that the area fields' visibility reflects the final checkbox state.
            CbScrubberChecked(this, null);

            _tbCOConcentration.Configure(GasConcentrationQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.COConcentration(i), 0.000001);
            _tbNOxConcentration.Configure(GasConcentrationQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.NOxConcentration(i), 0.000001);
            _tbMixingChamberArea.Configure(ExhaustPipeAreaQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.MixingChamberArea(i), 0.00001);
            _tbExhaustPipeArea.Configure(ExhaustPipeAreaQuantity.IdValue, _editedItems,
                                    i => AirComponentProps.ExhaustPipeArea(i), 0.00001);

            // Runs last so that a ZalrerenMethod hides the duty-cycle fields even when they have
            // just been filled.
            SetDutyCycleFieldsVisibility();
        }

        /// <summary>
        /// Under a ZalrerenMethod the duty cycle and local period fields are hidden. Their stored
        /// values are not changed, because Save writes them only from a valid entry.
        /// </summary>
        private void SetDutyCycleFieldsVisibility()
        {
            // Only ZalrerenMethod hides these fields; every other method leaves them visible.
            var visibility = Visibility.Visible;
            if (AirService.Default.Method() is ZalrerenMethod)
                visibility = Visibility.Collapsed;

            _tDutyCycleHeader.Visibility = visibility;
            _tDutyCycle.Visibility = visibility;
            _tbDutyCycle.Visibility = visibility;
            _tLocalPeriod.Visibility = visibility;
            _tbLocalPeriod.Visibility = visibility;
        }


        /// <summary>
        /// The same field values are applied to every edited item, so editing a multi-selection
        /// sets a common value on all of them.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedItems.Count; i++)
            {
                IAirComponent component = _editedItems[i];
                string description = _tbDescription.Text.Trim();
                // "..." is the mixed-description marker from Initialize, so typing exactly "..."
                // also leaves the descriptions unchanged.
                if (description != "...")
                {
                    AirComponentProps.SetDescription(component, description);
                }
                // Each ReadValue call gets a setter that writes to the current loop component.
                _tbPower.ReadValue(EnginePowerQuantity.IdValue, false,
                                         power => AirComponentProps.SetEnginePower(component, power.Value));
                _tbFuelConsumption.ReadValue(FuelConsumptionQuantity.IdValue, false,
                                         consumption => AirComponentProps.SetFuelConsumption(component, consumption.Value));
                _tbInitialO2C.ReadValue(GasConcentrationQuantity.IdValue, false,
                                         c => AirComponentProps.SetInitialO2C(component, c.Value));

                // The text is parsed again for each component. A null or invalid value is not
                // saved, so a mixed or bad entry keeps the stored value, while 30 entered saves
                // 1800.
                _tbDutyCycle.ReadSelectedValueFromText();
                if (_tbDutyCycle.SelectedValue.HasValue && _tbDutyCycle.SelectedValueIsValid())
                    AirComponentProps.SetDutyCycle(component, _tbDutyCycle.SelectedValue.Value * 60.0);
                _tbLocalPeriod.ReadSelectedValueFromText();
                if (_tbLocalPeriod.SelectedValue.HasValue && _tbLocalPeriod.SelectedValueIsValid())
                    AirComponentProps.SetLocalPeriod(component, _tbLocalPeriod.SelectedValue.Value * 60.0);

                // Index -1 matches no case and leaves the definition type unchanged.
                switch (_cbDefinitionType.SelectedIndex)
                {
                        case 0:
                        AirComponentProps.SetDefinitionType(component, DefinitionTypes.Measurement);
                        break;
                        case 1:
                        AirComponentProps.SetDefinitionType(component, DefinitionTypes.Design);
                        break;
                }

                _tbCOEmission.ReadValue(FuelConsumptionQuantity.IdValue, false,
                                         emission => AirComponentProps.SetCOSpecificEmission(component, emission.Value));
                _tbNOxEmission.ReadValue(FuelConsumptionQuantity.IdValue, false,
                                         emission => AirComponentProps.SetNOxSpecificEmission(component, emission.Value));
                _tbVolumeOfCylinders.ReadValue(VolumeOfCylindersQuantity.IdValue, false,
                                         volume => AirComponentProps.SetVolumeOfCylinders(component, volume.Value));
                _tbRotationSpeed.ReadValue(FanImpellerSpeedQuantity.IdValue, false,
                                         speed => AirComponentProps.SetRotationSpeed(component, speed.Value));
                // A null checkbox (mixed items) leaves each item's scrubber flag as it was.
                if (_cbScrubber.IsChecked.HasValue)
                    AirComponentProps.SetHasScrubber(component, _cbScrubber.IsChecked.Value);
                _tbCOConcentration.ReadValue(GasConcentrationQuantity.IdValue, false,
                                         c => AirComponentProps.SetCOConcentration(component, c.Value));
                _tbNOxConcentration.ReadValue(GasConcentrationQuantity.IdValue, false,
                                         c => AirComponentProps.SetNOxConcentration(component, c.Value));
                _tbMixingChamberArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false,
                                         area => AirComponentProps.SetMixingChamberArea(component, area.Value));
                _tbExhaustPipeArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false,
                                         area => AirComponentProps.SetExhaustPipeArea(component, area.Value));

                // Called once per component, after all its setters have run.
                AirComponentProps.SaveProperties(component);
            }

                // No scene command is returned.
                return null;
        }

        public bool PanelIsVisible { get; set; }

        public bool IsResizable
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Each extra-button handler opens the dictionary form for its field; a cancelled form
        /// returns no value and the field stays as it is. Only the text box changes, and Save
        /// stores it.
        /// </summary>
        private void TbPowerExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Engine Power" : "Номинальная мощность двигателя", EnginePowerDictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbPower.Configure(EnginePowerQuantity.IdValue, value);
        }

        private void TbFuelConsumptionExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Brake specific fuel consumption" : "Удельный расход топлива", FuelConsumptionDictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, value);
        }

        private void TbCOEmissionExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Exhaust Fume Specific Emission (CO)" : "Удельное количество выхлопных газов (CO)", SpecificCODictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbCOEmission.Configure(FuelConsumptionQuantity.IdValue, value);
        }

        private void TbNOxEmissionExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Exhaust Fume Specific Emission (NOx)" : "Удельное количество выхлопных газов (NOx)", SpecificNOxDictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue, value);
        }

        private void TbVolumeOfCylindersExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Volume of Engine Cylinders" : "Рабочий объем цилиндров у двигателей", VolumeOfCylindersDictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(VolumeOfCylindersQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, value);
        }

        private void TbRotationSpeedExtraButtonClick(object sender, EventArgs e)
        {
            var value = ElementDictionaryForm.DoubleValue(
                            IoC.LanguageIsEnglish ? "Engine Rotational Speed" : "Частота вращения двигателей", EngineSpeedDictionaryId,
                            AirRequirementsModule.IdValue.ModuleLicenseKey(),
                            new QuantityDictionaryElementFormatter(FanImpellerSpeedQuantity.IdValue));
            if (!value.HasValue)
                return;
            _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, value);
        }

        /// <summary>
        /// Both groups are hidden first, so an index of -1 or any other unmatched index leaves
        /// neither shown.
        /// </summary>
        private void CbDefinitionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _gDesign.Visibility = Visibility.Collapsed;
            _gMeasurement.Visibility = Visibility.Collapsed;
            switch (_cbDefinitionType.SelectedIndex)
            {
                case 0:
                    _gMeasurement.Visibility = Visibility.Visible;
                    break;
                case 1:
                    _gDesign.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Only an explicit true shows the area fields; false and null (mixed) hide them all.
        /// </summary>
        private void CbScrubberChecked(object sender, RoutedEventArgs e)
        {
            _tCrossArea.Visibility = Visibility.Collapsed;
            _tMixingChamber.Visibility = Visibility.Collapsed;
            _tExhaustPipe.Visibility = Visibility.Collapsed;
            _tbMixingChamberArea.Visibility = Visibility.Collapsed;
            _tbExhaustPipeArea.Visibility = Visibility.Collapsed;
            if (_cbScrubber.IsChecked == true)
            {
                _tCrossArea.Visibility = Visibility.Visible;
                _tMixingChamber.Visibility = Visibility.Visible;
                _tExhaustPipe.Visibility = Visibility.Visible;
                _tbMixingChamberArea.Visibility = Visibility.Visible;
                _tbExhaustPipeArea.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// The modal dialog returns a null SelectedEngine when nothing was chosen. A chosen model
        /// fills the description and four numeric fields only, and Save then copies them to every
        /// edited item.
        /// </summary>
        private void SelectEngineModel(object sender, RoutedEventArgs e)
        {
            EngineSelectionForm f = new EngineSelectionForm();
            // OwnerWindow is set only by the single-component Initialize; otherwise the shell's
            // dialog owner is used.
            f.Owner = OwnerWindow ?? IoC.Shell.OwnerForDialogs;
            f.ShowDialog();
            StandardEngine standardEngine = f.SelectedEngine;
            if (standardEngine == null)
                return;

            _tbDescription.Text = standardEngine.DisplayName;
            _tbPower.Configure(EnginePowerQuantity.IdValue, standardEngine.Power);
            _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, standardEngine.VolumeOfCylinders);
            _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, standardEngine.RotationSpeed);
            _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, standardEngine.FuelConsumption);
        }
    }
}

/*
 * Provides a WPF property panel for editing engine components when the Dalnora air calculation
 * method is active. It is filled in one of two ways: from the current scene selection through
 * Initialize(IVisualObject), or from a single component plus an owner window. Both paths reset the
 * shared _editedItems list and then call the private Initialize, which loads every field from
 * those items, attaches range validation rules and sets the combo box and check box states. Save
 * later writes the panel's values back onto every item in that same list. The remaining event
 * handlers fill fields from dictionary dialogs or an engine selection form, and show or hide the
 * design, measurement and scrubber areas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirRequirements.Calculation.Methods.Dalnora;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.AirRequirements.Engine;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Interaction logic for DalnoraEngineProps.xaml
    /// </summary>
    internal partial class DalnoraEngineProps : UserControl, IAirComponentPropsSection, IVisualObjectPropertiesSection
    {
        /// <summary>
        /// Returned by Id, so IsApplicable compares it against the active method's suppressed
        /// section list; changing it detaches the section from any suppression entries that name
        /// it.
        /// </summary>
        public static readonly Guid IdValue = new Guid("a1fc822c-0e08-47f9-ad65-c5ad51de2469");
        
        /// <summary>
        /// Each dictionary id is passed to ElementDictionaryForm.DoubleValue by the matching
        /// extra-button handler below, and picks which dictionary that dialog lists.
        /// </summary>
        public readonly Guid EnginePowerDictionaryId =  new Guid("a996e44c-acd7-4c83-863f-4d981321b680");
        public readonly Guid FuelConsumptionDictionaryId = new Guid("b6e6f34d-55f5-49a7-8e80-17ae4411cd57");
        public readonly Guid SpecificCODictionaryId = new Guid("02e667ab-f4cf-4703-b745-c0203ab29261");
        public readonly Guid SpecificNOxDictionaryId = new Guid("b8ca4e75-576d-4edf-b7b8-b5af8fede56e");
        public readonly Guid VolumeOfCylindersDictionaryId = new Guid("507e2baa-0a9a-4fde-9897-cf74c01fc22b");
        public readonly Guid EngineSpeedDictionaryId = new Guid("59010a11-15c7-4d0d-a219-3cb510aa342d");
        /// <summary>
        /// Holds the components being edited, shared by Initialize and Save; each public Initialize
        /// overload clears it first. When it is empty, the private Initialize returns at once and
        /// Save writes nothing.
        /// </summary>
        private readonly List<IAirComponent> _editedItems = new List<IAirComponent>();
        /// <summary>
        /// Each validation rule picks between these two texts using IoC.Language.IsEnglish at the
        /// moment the rule runs, not when the rule is attached.
        /// </summary>
        private readonly string _validationRangeTextRu = "Значение не входит в допустимый диапазон";
        private readonly string _validationRangeTextEn = "The value is not within the valid range";
        
        public DalnoraEngineProps()
        {
            InitializeComponent();
        }

        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish
                                         ? "Combustion Engine"
                                         : "Двигатель внутреннего сгорания";

        public Guid TabId => new Guid("625d4b52-9cad-457a-8d07-2078c2ba4645");

        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        /// <summary>
        /// Rejects every object while the active method lists this section as suppressed. Otherwise
        /// only IRibItem objects pass, wrapped in a RibItemComponent and checked by the component
        /// overload, so any non-rib object yields false.
        /// </summary>
        public bool IsApplicable(IVisualObject visualObject)
        {
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
            {
                return false;
            }
            var ribItem = visualObject as IRibItem;
            return ribItem != null && IsApplicable(new RibItemComponent(ribItem));
        }

        /// <summary>
        /// A null component throws instead of returning false; callers that wrap a visual object
        /// never pass null here.
        /// </summary>
        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }
            // Applies only to engine components while the Dalnora method is active; switching
            // methods hides the section even for engines.
            return component.TypeId == Engine.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
        }

        /// <summary>
        /// Filters the scene selection through IsApplicable, keeps only IRibItem objects and wraps
        /// each one in a new RibItemComponent. Because this is a lazy computed property, every
        /// enumeration queries the scene again and builds fresh wrappers.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents =>
            IoC.Scene.SelectedObjects.Where(IsApplicable)
               .OfType<IRibItem>()
               .Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
        }

        /// <summary>
        /// Set only by the single-component Initialize; the selection-based Initialize clears it.
        /// When it is null, SelectEngineModel parents its dialog to IoC.Shell.OwnerForDialogs
        /// instead.
        /// </summary>
        public Window OwnerWindow { get; private set; }
        
        /// <summary>
        /// The argument is only null-checked. The items actually edited come from
        /// SelectedComponents, meaning the whole current scene selection, so several engines can be
        /// edited at once.
        /// </summary>
        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
            {
                throw new ArgumentNullException(nameof(visualObject));
            }

            // Clears any owner window left by an earlier single-component Initialize, so dialogs
            // fall back to the shell owner.
            OwnerWindow = null;

            // Clearing before adding keeps components from an earlier initialization out of the
            // next Save.
            _editedItems.Clear();
            _editedItems.AddRange(SelectedComponents);

            Initialize();
        }

        /// <summary>
        /// ownerWindow is not checked for null; a null owner simply makes SelectEngineModel use the
        /// shell's owner window.
        /// </summary>
        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
            {
                throw new ArgumentNullException(nameof(component));
            }

            OwnerWindow = ownerWindow;

            _editedItems.Clear();
            _editedItems.Add(component);

            Initialize();
        }

        /// <summary>
        /// Loads each field from all edited items and attaches its validation rule. Configure
        /// receives the whole list along with a value selector, and the text box then shows either
        /// the shared value or a mixed state.
        /// </summary>
        private void Initialize()
        {
            if (!_editedItems.Any())
            {
                // With no items, every control keeps whatever it showed before.
                return;
            }
        
            var firstItem = _editedItems.First();

            // Shows the description only when every item has the same one. For example, two
            // engines described "A" and "B" show "...", and Save treats that exact text as "leave
            // unchanged".
            _tbDescription.Text = _editedItems.All(i => AirComponentProps.Description(i) == AirComponentProps.Description(firstItem))
                                       ? AirComponentProps.Description(firstItem)
                                       : "...";

            _tbPower.Configure(EnginePowerQuantity.IdValue,
                               _editedItems, 
                               i => AirComponentProps.EnginePower(i, 95),
                               0.01);
            
            // Converts the typed value to internal units before comparing. The condition is true
            // outside 0 to 5000, and in that case the range message goes with it; for example, an
            // internal value of 6000 fails.
            _tbPower.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(EnginePowerQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 5000, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });

            _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue,
                                         _editedItems, 
                                         i => AirComponentProps.FuelConsumption(i),
                                         0.01);

            _tbFuelConsumption.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(FuelConsumptionQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 5, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });

            _tbInitialO2C.Configure(GasConcentrationQuantity.IdValue,
                                    _editedItems, 
                                    i => AirComponentProps.InitialO2C(i),
                                    0.01);
            
            // Unlike the other rules, this lower bound is exclusive: the accepted range is above
            // 20 up to 100. So an internal value of 20 fails, while 20.5 passes.
            _tbInitialO2C.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, d, false);
                return new CheckResult(value <= 20 || value > 100, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
            
            // Design maps to index 1 and Measurement to index 0, which is the same mapping used by
            // Save and CbDefinitionTypeSelectionChanged. Any other DefinitionTypes value leaves
            // the index as it was, and mixed values clear the selection to -1.
            if (_editedItems.All(i => AirComponentProps.DefinitionType(i) == AirComponentProps.DefinitionType(firstItem)))
            {
                switch (AirComponentProps.DefinitionType(firstItem))
                {
                    case DefinitionTypes.Design:
                        _cbDefinitionType.SelectedIndex = 1;
                        break;
                    case DefinitionTypes.Measurement:
                        _cbDefinitionType.SelectedIndex = 0;
                        break;
                }
            }
            else
            {
                _cbDefinitionType.SelectedIndex = -1;
            }

            // Called directly because WPF raises SelectionChanged only when the index actually
            // changes. This call keeps group visibility in step even when the index stays the
            // same. The handler ignores both of its arguments, so null is passed for them.
            CbDefinitionTypeSelectionChanged(this, null);

            // The CO and NOx specific emission fields both convert units through the fuel
            // consumption quantity, as do their dictionary handlers. Their validation therefore
            // also runs in those internal units.
            _tbCOEmission.Configure(FuelConsumptionQuantity.IdValue,
                                    _editedItems,
                                    i => AirComponentProps.COSpecificEmission(i),
                                    0.0001);
            
            _tbCOEmission.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(FuelConsumptionQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 100, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });

            _tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue,
                                     _editedItems,
                                     i => AirComponentProps.NOxSpecificEmission(i),
                                     0.0001);
            
            _tbNOxEmission.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(FuelConsumptionQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 100, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });

            _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue,
                                           _editedItems,
                                           i => AirComponentProps.VolumeOfCylinders(i),
                                           0.0001);
            
            _tbVolumeOfCylinders.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(VolumeOfCylindersQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 50, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
            
            // Rotation speed is converted through the fan impeller speed quantity and must lie
            // between 0 and 10000 in its internal units.
            _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue,
                                       _editedItems,
                                       i => AirComponentProps.RotationSpeed(i),
                                       0.01);
            
            _tbRotationSpeed.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(FanImpellerSpeedQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 10000, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
            
            // Mixed scrubber flags put the check box into its indeterminate (null) state; Save
            // then leaves each item's flag unchanged.
            if (_editedItems.All(i => AirComponentProps.HasScrubber(i) == AirComponentProps.HasScrubber(firstItem)))
            {
                _cbScrubber.IsChecked = AirComponentProps.HasScrubber(firstItem);
            }
            else
            {
                _cbScrubber.IsChecked = null;
            }

            // Same direct call as for the definition type, so the area fields match the check box
            // state that was just set.
            CbScrubberChecked(this, null);

            _tbCOConcentration.Configure(GasConcentrationQuantity.IdValue,
                                         _editedItems,
                                         i => AirComponentProps.COConcentration(i),
                                         0.000001);
            
            _tbCOConcentration.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 5,
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });

            _tbNOxConcentration.Configure(GasConcentrationQuantity.IdValue,
                                          _editedItems,
                                          i => AirComponentProps.NOxConcentration(i),
                                          0.000001);
            
            _tbNOxConcentration.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(GasConcentrationQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 5,
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
            
            // Both area fields convert units through the exhaust pipe area quantity, accept 0 to
            // 2000, and are visible only while the scrubber box is checked.
            _tbMixingChamberArea.Configure(ExhaustPipeAreaQuantity.IdValue,
                                           _editedItems,
                                           i => AirComponentProps.MixingChamberArea(i),
                                           0.00001);
            
            _tbMixingChamberArea.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(ExhaustPipeAreaQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 2000, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
            
            _tbExhaustPipeArea.Configure(ExhaustPipeAreaQuantity.IdValue,
                                         _editedItems,
                                         i => AirComponentProps.ExhaustPipeArea(i),
                                         0.00001);

            _tbExhaustPipeArea.AddValidationRule(d =>
            {
                var value = IoC.UnitInternalValue(ExhaustPipeAreaQuantity.IdValue, d, false);
                return new CheckResult(value < 0 || value > 2000, 
                                       IoC.Language.IsEnglish
                                           ? _validationRangeTextEn
                                           : _validationRangeTextRu);
            });
        }

        /// <summary>
        /// Applies the panel's values to each edited item in turn. Each text box's ReadValue
        /// receives a setter callback that captures the current component. Controls that are in a
        /// mixed state (a "..." description, no definition selection, an indeterminate scrubber
        /// box) are skipped, which keeps each item's own value.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedItems.Count; i++)
            {
                var component = _editedItems[i];

                // The description is read and trimmed again for each item; the text itself is the
                // same for all of them.
                var description = _tbDescription.Text.Trim();
                // A user who types exactly "..." as a description will therefore not have it
                // stored.
                if (description != "...")
                {
                    AirComponentProps.SetDescription(component, description);
                }
                
                _tbPower.ReadValue(EnginePowerQuantity.IdValue, false, power => AirComponentProps.SetEnginePower(component, power.Value));
                _tbFuelConsumption.ReadValue(FuelConsumptionQuantity.IdValue, false, consumption => AirComponentProps.SetFuelConsumption(component, consumption.Value));
                _tbInitialO2C.ReadValue(GasConcentrationQuantity.IdValue, false, c => AirComponentProps.SetInitialO2C(component, c.Value));
                // Index -1, meaning mixed or no selection, matches neither case, so the definition
                // type is left as it was.
                switch (_cbDefinitionType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetDefinitionType(component, DefinitionTypes.Measurement);
                        break;
                    case 1:
                        AirComponentProps.SetDefinitionType(component, DefinitionTypes.Design);
                        break;
                }
                
                _tbCOEmission.ReadValue(FuelConsumptionQuantity.IdValue, false, emission => AirComponentProps.SetCOSpecificEmission(component, emission.Value));
                _tbNOxEmission.ReadValue(FuelConsumptionQuantity.IdValue, false, emission => AirComponentProps.SetNOxSpecificEmission(component, emission.Value));
                _tbVolumeOfCylinders.ReadValue(VolumeOfCylindersQuantity.IdValue, false, volume => AirComponentProps.SetVolumeOfCylinders(component, volume.Value));
                _tbRotationSpeed.ReadValue(FanImpellerSpeedQuantity.IdValue, false, speed => AirComponentProps.SetRotationSpeed(component, speed.Value));
                // Only an explicit true or false is written; the indeterminate state written by
                // Initialize for mixed items is left alone.
                if (_cbScrubber.IsChecked != null)
                {
                    AirComponentProps.SetHasScrubber(component, _cbScrubber.IsChecked.Value);
                }
                
                _tbCOConcentration.ReadValue(GasConcentrationQuantity.IdValue, false, c => AirComponentProps.SetCOConcentration(component, c.Value));
                _tbNOxConcentration.ReadValue(GasConcentrationQuantity.IdValue, false, c => AirComponentProps.SetNOxConcentration(component, c.Value));

                _tbMixingChamberArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false, area => AirComponentProps.SetMixingChamberArea(component, area.Value));
                _tbExhaustPipeArea.ReadValue(ExhaustPipeAreaQuantity.IdValue, false, area => AirComponentProps.SetExhaustPipeArea(component, area.Value));

                // Runs once per component, after all of its setters have been called.
                AirComponentProps.SaveProperties(component);
            }
            
            // Produces no scene command; the changes have already been applied to the components
            // through AirComponentProps.
            return null;
        }

        public bool PanelIsVisible { get; set; }
        public bool IsResizable => false;

        #region События

        /// <summary>
        /// Opens the engine power dictionary picker. A null result leaves the field untouched.
        /// Otherwise the single chosen value replaces the field's text, and Save then writes it to
        /// every edited item.
        /// </summary>
        private void TbPowerExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish
                                                                    ? "Engine Power"
                                                                    : "Номинальная мощность двигателя",
                                                                 EnginePowerDictionaryId,
                                                                 ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                                                 new QuantityDictionaryElementFormatter(EnginePowerQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbPower.Configure(EnginePowerQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Same pattern for fuel consumption: a null result changes nothing, and a picked value is
        /// shown in the field.
        /// </summary>
        private void TbFuelConsumptionExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish
                                                                    ? "Brake specific fuel consumption"
                                                                    : "Удельный расход топлива",
                                                                FuelConsumptionDictionaryId,
                                                                ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                                                new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Uses the fuel consumption quantity to format dictionary entries, matching the units the
        /// CO emission field was configured with.
        /// </summary>
        private void TbCOEmissionExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish
                                                                    ? "Exhaust Fume Specific Emission (CO)"
                                                                    : "Удельное количество выхлопных газов (CO)",
                                                                SpecificCODictionaryId,
                                                                ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                                                new QuantityDictionaryElementFormatter(
                                                                    FuelConsumptionQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbCOEmission.Configure(FuelConsumptionQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Same as the CO handler, using the NOx dictionary and the NOx emission field.
        /// </summary>
        private void TbNOxEmissionExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm.DoubleValue(IoC.LanguageIsEnglish
                                                                    ? "Exhaust Fume Specific Emission (NOx)"
                                                                    : "Удельное количество выхлопных газов (NOx)",
                                                                SpecificNOxDictionaryId,
                                                                ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                                                new QuantityDictionaryElementFormatter(FuelConsumptionQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbNOxEmission.Configure(FuelConsumptionQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Fills the cylinder volume field from its dictionary. A null result leaves the field as
        /// it was.
        /// </summary>
        private void TbVolumeOfCylindersExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm
                             .DoubleValue(IoC.LanguageIsEnglish
                                              ? "Volume of Engine Cylinders"
                                              : "Рабочий объем цилиндров у двигателей",
                                          VolumeOfCylindersDictionaryId,
                                          ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                          new QuantityDictionaryElementFormatter(VolumeOfCylindersQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Fills the rotation speed field, formatting dictionary entries with the fan impeller
        /// speed quantity used for that field.
        /// </summary>
        private void TbRotationSpeedExtraButtonClick(object sender, EventArgs e)
        {
            var doubleValue = ElementDictionaryForm
                             .DoubleValue(IoC.LanguageIsEnglish
                                              ? "Engine Rotational Speed"
                                              : "Частота вращения двигателей",
                                          EngineSpeedDictionaryId,
                                          ModuleInfoBase.ModuleLicenseKey(AirRequirementsModule.IdValue),
                                          new QuantityDictionaryElementFormatter(FanImpellerSpeedQuantity.IdValue));
            if (doubleValue != null)
            {
                _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, doubleValue);
            }
        }

        /// <summary>
        /// Hides both groups first so that exactly one or neither ends up visible: index 0 shows
        /// measurement, 1 shows design, and -1 (mixed) shows neither.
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
        /// Collapses all area labels and fields, then shows them only for an explicit true. As a
        /// result, both unchecked and indeterminate states hide the areas, even when some of the
        /// edited items have a scrubber.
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
        /// Shows the engine selection dialog modally. If it returns no engine, nothing changes.
        /// Otherwise the description, power, cylinder volume, rotation speed and fuel consumption
        /// fields are replaced, while all other fields keep their values until Save applies them to
        /// every edited item.
        /// </summary>
        private void SelectEngineModel(object sender, RoutedEventArgs e)
        {
            var engineSelectionForm = new EngineSelectionForm
                                      {
                                          Owner = OwnerWindow ?? IoC.Shell.OwnerForDialogs
                                      };

            engineSelectionForm.ShowDialog();
            
            if (engineSelectionForm.SelectedEngine == null)
            {
                return;
            }
            
            _tbDescription.Text = engineSelectionForm.SelectedEngine.DisplayName;
            _tbPower.Configure(EnginePowerQuantity.IdValue, engineSelectionForm.SelectedEngine.Power);
            _tbVolumeOfCylinders.Configure(VolumeOfCylindersQuantity.IdValue, engineSelectionForm.SelectedEngine.VolumeOfCylinders);
            _tbRotationSpeed.Configure(FanImpellerSpeedQuantity.IdValue, engineSelectionForm.SelectedEngine.RotationSpeed);
            _tbFuelConsumption.Configure(FuelConsumptionQuantity.IdValue, engineSelectionForm.SelectedEngine.FuelConsumption);
        }
        #endregion
    }
}

/*
 * Supplies a WPF properties section that edits service-chamber data read and written through
 * AirComponentProps. IsApplicable shows the section only when the active method is ZalrerenMethod,
 * the object is a Camera, and the method does not suppress this section's Id. Either public
 * Initialize fills the shared _editedItems list, and the private Initialize then loads each
 * control by comparing every item with the first one. Save later walks the same list and writes
 * the control values back item by item, ending each with SaveProperties, so Initialize must run
 * before Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Логика взаимодействия для ZalrerenCameraProps.xaml
    /// </summary>
    internal partial class ZalrerenCameraProps : IAirComponentPropsSection
    {
        /// <summary>
        /// Properties section for a service chamber under the Zalreren method. It edits one
        /// component or the whole applicable selection at once; a field whose values differ across
        /// the edited items is shown blank or indeterminate, and Save writes only the fields that
        /// hold a value.
        /// </summary>
        public ZalrerenCameraProps()
        {
            InitializeComponent();
        }

        #region IVisualObjectPropertiesSection implementation

        /// <summary>
        /// The section's Id is the static IdValue, which is also what the method's
        /// SupressedPropsSectionIds list is matched against in IsApplicable.
        /// </summary>
        public Guid Id => IdValue;

        public double OrderIndex => -1;

        public string DisplayName => IoC.LanguageIsEnglish ? "Service Camera" : @"Технологическая камера";

        public Guid TabId => new Guid("{625D4B52-9CAD-457A-8D07-2078C2BA4645}");

        /// <summary>
        /// The tab caption comes from the shared common text module, not from
        /// ZalrerenCameraPropsText.
        /// </summary>
        public string TabDisplayName => IoC.Language.Text(CommonUITextModule.CommonId);

        public double TabOrderIndex => 1;

        public FrameworkElement UI => this;

        public bool IsApplicable(IVisualObject visualObject)
        {
            // Suppression is checked first, so a suppressed section stays hidden even for a
            // chamber under ZalrerenMethod.
            if (AirService.Default.Method().SupressedPropsSectionIds.Contains(Id))
                return false;

            // Only rib items can be wrapped as components, so any other visual object returns
            // false rather than throwing.
            if (!(visualObject is IRibItem item))
                return false;

            return IsApplicable(new RibItemComponent(item));
        }

        #endregion

        #region IAirComponentPropsSection

        public bool IsApplicable(IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException(nameof(component));

            // Both conditions must hold: the component must be a chamber and the active method
            // must be ZalrerenMethod, so switching method hides the section even for chambers.
            return component.TypeId == Camera.IdValue && AirService.Default.Method() is ZalrerenMethod;
        }

        /// <summary>
        /// Filters the scene selection with the visual-object overload of IsApplicable, so each
        /// selected object passes the same suppression, type and method checks, and then wraps each
        /// passing item as a component.
        /// </summary>
        public IEnumerable<RibItemComponent> SelectedComponents 
            => IoC.Scene.SelectedObjects.Where(IsApplicable)
                .OfType<IRibItem>().Select(i => new RibItemComponent(i));

        public void RegisterEventHandlers()
        {
        }


        /// <summary>
        /// Items being edited. Either public Initialize clears and refills it, and both the private
        /// Initialize and Save read it, so a previous selection never carries into the next edit.
        /// </summary>
        readonly List<IAirComponent> _editedItems = new List<IAirComponent>();

        public void Initialize(IVisualObject visualObject)
        {
            if (visualObject == null)
                throw new ArgumentNullException(nameof(visualObject));

            _editedItems.Clear();
            // The visual object is only null-checked. The list is rebuilt from the whole
            // applicable scene selection, so a multi-selection is edited together.
            _editedItems.AddRange(SelectedComponents);

            Initialize();
        }

        public void Initialize(IAirComponent component, Window ownerWindow)
        {
            if (component == null)
                throw new ArgumentNullException(nameof(component));

            _editedItems.Clear();
            // Single-component edit, in which the list holds just this component.
            _editedItems.Add(component);

            Initialize();
        }

        void Initialize()
        {
            // With no items the controls keep whatever they showed before, and Save then loops
            // zero times.
            if (!_editedItems.Any())
                return;

            // Each property below uses the first item as reference. A match shows its value, while
            // a difference sets the control to null or index -1, which Save treats as
            // leave-unchanged.
            var firstItem = _editedItems.First();
            // Volume, consumption and power boxes receive the whole item list and a getter through
            // Configure, rather than a single value.
            _tbVolume.Configure(RibVolumeQuantity.IdValue, _editedItems, i => AirComponentProps.RibVolume(i), 0.01);

            if (_editedItems.All(i => AirComponentProps.HasEngine(i) == AirComponentProps.HasEngine(firstItem)))
            {
                _cbExhaustGases.IsChecked = AirComponentProps.HasEngine(firstItem);
            }
            else
            {
                _cbExhaustGases.IsChecked = null;
            }
            // Calling the handler directly makes the detail group's visibility match the box,
            // whether or not setting IsChecked raised an event.
            CbExhaustGasesChecked(this, null);
            
            if (_editedItems.All(i => AirComponentProps.HasWelding(i) == AirComponentProps.HasWelding(firstItem)))
            {
                _cbWelding.IsChecked = AirComponentProps.HasWelding(firstItem);
            }
            else
            {
                _cbWelding.IsChecked = null;
            }
            CbWeldingChecked(this, null);

            if (_editedItems.All(i => AirComponentProps.HasBatteryCharging(i) == AirComponentProps.HasBatteryCharging(firstItem)))
            {
                _cbCharging.IsChecked = AirComponentProps.HasBatteryCharging(firstItem);
            }
            else
            {
                _cbCharging.IsChecked = null;
            }
            CbChargingChecked(this, null);

            if (_editedItems.All(i => AirComponentProps.BatteryCount(i) == AirComponentProps.BatteryCount(firstItem)))
            {
                _tbBatteryCount.SetSelectedValue(AirComponentProps.BatteryCount(firstItem));
            }
            else
            {
                _tbBatteryCount.SetSelectedValue(null);
            }

            _tbConsumption.Configure(ElectrodeConsumptionQuantity.IdValue, _editedItems, i => AirComponentProps.ElectrodeConsumption(i), 0.01);
            
            // Both sides pass ElectrodeTypes.Other as the second argument, so every comparison
            // uses the same value.
            if (_editedItems.All(i => AirComponentProps.ElectrodeType(i, ElectrodeTypes.Other) == AirComponentProps.ElectrodeType(firstItem, ElectrodeTypes.Other)))
            {
                // The index order (0 Other, 1 CM6, 2 OZN300, 3 NR70) must match the switch in
                // Save. Any other enum value leaves SelectedIndex as it was.
                switch (AirComponentProps.ElectrodeType(firstItem, ElectrodeTypes.Other))
                {
                    case ElectrodeTypes.Other:
                        _cbType.SelectedIndex = 0;
                        break;
                    case ElectrodeTypes.CM6:
                        _cbType.SelectedIndex = 1;
                        break;
                    case ElectrodeTypes.OZN300:
                        _cbType.SelectedIndex = 2;
                        break;
                    case ElectrodeTypes.NR70:
                        _cbType.SelectedIndex = 3;
                        break;
                }
            }
            else
            {
                // Index -1 means no selection, which Save skips, so mixed electrode types are
                // kept.
                _cbType.SelectedIndex = -1;
            }

            // EnginePower receives 95.0 as its second argument for every item.
            _tbTotalPower.Configure(EnginePowerQuantity.IdValue, _editedItems, i => AirComponentProps.EnginePower(i, 95.0), 0.01);

            if (_editedItems.All(i => AirComponentProps.EngineCount(i) == AirComponentProps.EngineCount(firstItem)))
            {
                _tbEngineCount.SelectedValue = AirComponentProps.EngineCount(firstItem);
            }
            else
            {
                _tbEngineCount.SelectedValue = null;
            }

            if (_editedItems.All(i => AirComponentProps.DepartureCount(i) == AirComponentProps.DepartureCount(firstItem)))
            {
                _tbDepartureCount.SelectedValue = AirComponentProps.DepartureCount(firstItem);
            }
            else
            {
                _tbDepartureCount.SelectedValue = null;
            }

            // Values within 60 of the first item count as equal. For example, stored 1800 and 1850
            // both show 30 (1800 / 60).
            if (_editedItems.All(i => Math.Abs(AirComponentProps.LocalPeriod(i) - AirComponentProps.LocalPeriod(firstItem)) < 60.0))
            {
                _tbDepartureTime.SelectedValue = AirComponentProps.LocalPeriod(firstItem) / 60.0;
            }
            else
            {
                _tbDepartureTime.SelectedValue = null;
            }

            // Uses the same tolerance of 60. The display divides by 3600 and rounds to one
            // decimal, e.g. 27000 shows 7.5 and 29000 (8.06) shows 8.1.
            if (_editedItems.All(i => Math.Abs(AirComponentProps.ShiftDuration(i) - AirComponentProps.ShiftDuration(firstItem)) < 60.0))
            {
                _tbShiftDuration.SelectedValue = Math.Round(AirComponentProps.ShiftDuration(firstItem) / 3600.0, 1);
            }
            else
            {
                _tbShiftDuration.SelectedValue = null;
            }
        }


        /// <summary>
        /// Writes the same control values to every edited item, skipping any field that is blank,
        /// invalid or indeterminate so each item keeps its own value there. Returns null instead of
        /// a scene command, since the changes go straight through the setters.
        /// </summary>
        public ISceneCommand Save()
        {
            for (int i = 0; i < _editedItems.Count; ++i)
            {
                var item = _editedItems[i];

                // The setter is passed as a callback that captures the current item of the loop.
                _tbVolume.ReadValue(RibVolumeQuantity.IdValue, false,
                    volume => AirComponentProps.SetRibVolume(item, volume.Value));

                // A null IsChecked is the indeterminate state set by Initialize for differing
                // items. It is skipped so each item keeps its own flag.
                if (_cbExhaustGases.IsChecked.HasValue)
                {
                    AirComponentProps.SetHasEngine(item, _cbExhaustGases.IsChecked == true);
                    
                }
                if (_cbWelding.IsChecked.HasValue)
                    AirComponentProps.SetHasWelding(item, _cbWelding.IsChecked == true);
                if (_cbCharging.IsChecked.HasValue)
                    AirComponentProps.SetHasBatteryCharging(item, _cbCharging.IsChecked == true);

                // The typed text is parsed into SelectedValue before the HasValue and validity
                // check, so edits not yet committed are still read.
                _tbBatteryCount.ReadSelectedValueFromText();
                if (_tbBatteryCount.SelectedValue.HasValue && _tbBatteryCount.SelectedValueIsValid())
                {
                    AirComponentProps.SetBatteryCount(item, (int)_tbBatteryCount.SelectedValue.Value);
                }


                _tbConsumption.ReadValue(ElectrodeConsumptionQuantity.IdValue, false,
                    consumption => AirComponentProps.SetElectrodeConsumption(item, consumption.Value));

                // Index -1 matches no case and leaves the item's electrode type unchanged.
                switch (_cbType.SelectedIndex)
                {
                    case 0:
                        AirComponentProps.SetElectrodeType(item, ElectrodeTypes.Other);
                        break;
                    case 1:
                        AirComponentProps.SetElectrodeType(item, ElectrodeTypes.CM6);
                        break;
                    case 2:
                        AirComponentProps.SetElectrodeType(item, ElectrodeTypes.OZN300);
                        break;
                    case 3:
                        AirComponentProps.SetElectrodeType(item, ElectrodeTypes.NR70);
                        break;
                }

                _tbTotalPower.ReadValue(EnginePowerQuantity.IdValue, false,
                    power => AirComponentProps.SetEnginePower(item, power.Value));

          
                _tbEngineCount.ReadSelectedValueFromText();
                if (_tbEngineCount.SelectedValue.HasValue && _tbEngineCount.SelectedValueIsValid())
                {
                    AirComponentProps.SetEngineCount(item,  (int)_tbEngineCount.SelectedValue.Value);
                }
                    

                _tbDepartureCount.ReadSelectedValueFromText();
                if (_tbDepartureCount.SelectedValue.HasValue && _tbDepartureCount.SelectedValueIsValid())
                {

                    AirComponentProps.SetDepartureCount(item,  (int)_tbDepartureCount.SelectedValue.Value);
                }
                
                _tbDepartureTime.ReadSelectedValueFromText();
                // Converted back with the same factor of 60 used for display, so 30 becomes 1800.
                // An item shown through the tolerance, such as one storing 1850, receives the
                // first item's 1800 when the field is left as shown.
                if (_tbDepartureTime.SelectedValue.HasValue && _tbDepartureTime.SelectedValueIsValid())
                    AirComponentProps.SetLocalPeriod(item,  _tbDepartureTime.SelectedValue.Value * 60.0);


                _tbShiftDuration.ReadSelectedValueFromText();
                // Multiplies by 3600, so 7.5 becomes 27000. Because display rounded to one
                // decimal, an item storing 29000 shown as 8.1 is saved as 29160.
                if (_tbShiftDuration.SelectedValue.HasValue && _tbShiftDuration.SelectedValueIsValid())
                    AirComponentProps.SetShiftDuration(item, _tbShiftDuration.SelectedValue.Value * 3600.0);

                // Persists the item after all of its setters have run.
                AirComponentProps.SaveProperties(item);
            }

            return null;
        }

        #endregion

        #region IVisualObjectPropertiesSection implementation
        /// <summary>
        /// Panels in which current section is visible
        /// </summary>
        public bool PanelIsVisible { get; set; }
        #endregion

        #region IVisualObjectPropertiesSection implementation
        public bool IsResizable => false;
        #endregion


        /// <summary>
        /// GUID описания компонента
        /// </summary>
        public static readonly Guid IdValue = new Guid("{A0F26DD8-A0DA-4096-9985-D7FEC6D8A391}");


        #region event handlers
        private void CbExhaustGasesChecked(object sender, RoutedEventArgs e)
        {
            // Only a checked box shows the detail group. Unchecked and indeterminate both collapse
            // it.
            _gExhaustGases.Visibility = (_cbExhaustGases.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CbWeldingChecked(object sender, RoutedEventArgs e)
        {
            _gWelding.Visibility = (_cbWelding.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void CbChargingChecked(object sender, RoutedEventArgs e)
        {
            _gCharging.Visibility = (_cbCharging.IsChecked == true) ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}

/*
 * Edits the aerodynamic resistance settings of one or more selected seal-capable rib items across
 * ventilation modes. Init collects the applicable selected items and fills each control through
 * PropertyValue, which shows a value only when every edited item agrees on it. Save writes the
 * control values back through SetPropertyValue and re-renders each rib. Under the scene's default
 * mode, when user vent modes exist, reads compare and writes apply across all user modes;
 * otherwise only the current mode is used. Shell events save before airflow and deviation
 * calculations and reload after them, and a vent-mode change saves under the old mode before
 * reloading under the new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BRASAREX.AirflowProperties;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation {
  /// <summary>
  /// Interaction logic for SealProps.xaml
  /// </summary>
  internal partial class SealProps : IVisualObjectPropertiesSection {
    /// <summary>
    /// Items currently shown in the panel, rebuilt by Init from the scene selection; the shell
    /// event handler does nothing while it is empty.
    /// </summary>
    private readonly List<IRibItem> _editedBulkheads = new List<IRibItem>();
    /// <summary>
    /// User vent modes, refreshed on each Init; when empty, default-mode reads and writes fall back
    /// to the single current mode.
    /// </summary>
    private List<UserVentMode>      _ventModes       = new List<UserVentMode>();
    private Guid                    _currentVentModeId = IoC.Scene.DefaultVentMode;

    public SealProps() {
      InitializeComponent();
    }
    #region IVisualObjectPropertiesSection Members
    public Guid Id => new Guid("{031B0CAB-1C7D-4A1E-A396-6259198B1D73}");

    public double OrderIndex => 1;

    public String DisplayName => IoC.LanguageIsEnglish ? "Aerodynamic resistance" : "Аэродинамическое сопротивление";
    public Guid TabId => new Guid("{E85F7A86-D8BE-4BFD-8738-3CF18649AA97}");

    public String TabDisplayName => IoC.Language.Text(CommonUITextModule.VentilationId);

    public double TabOrderIndex => 2;

    public FrameworkElement UI => this;

    /// <summary>
    /// Only rib items whose template enables the seal property qualify; a missing template is
    /// rejected before it is queried.
    /// </summary>
    public bool IsApplicable(IVisualObject visualObject) {
      if (!(visualObject is IRibItem bulkhead) || (bulkhead.Template is null)) {
        return false;
      }

      return bulkhead.Template.HasPropertyEnabled(RibItemTemplateBase.IsSealProperty);
    }

    /// <summary>
    /// Filtering with IsApplicable first means only seal-capable rib items reach the cast.
    /// </summary>
    private IEnumerable<IRibItem> SelectedBulkheads =>
      IoC.Scene.SelectedObjects.Where(IsApplicable).OfType<IRibItem>();

    public void RegisterEventHandlers() {
      // Saving on the start events lets a calculation see the edited values, and reloading on the
      // completion events refreshes the computed resistance and depression delta shown in the
      // panel.
      IoC.Shell.OnShellEvent += (o, e) => {
        if (_editedBulkheads.Count <= 0) {
          return;
        }

        if (e.EventId == FanProps.AirflowCalculationStartedEventId) {
          Save();
        }

        if (e.EventId == FanProps.AirflowCalculationCompletedEventId) {
          Init(_editedBulkheads.First());
        }

        if (e.EventId == FanProps.DeviationCalculationStartedEventId) {
          Save();
        }

        if (e.EventId == FanProps.DeviationCalculationCompletedEventId) {
          Init(_editedBulkheads.First());
        }

        if (e.EventId == VentModeSelectorVM.VentModeChangeEventId) {
          // Assigning through the property, not the field, so the change saves under the old mode
          // and reloads under the new one.
          CurrentVentModeId = _ventModeSelector.CurrentVentModeId;
        }
      };
    }

    public void Initialize(IVisualObject visualObject) {
      // Each newly initialized object is first shown under the scene's default mode.
      _currentVentModeId = IoC.Scene.DefaultVentMode;
      Init(visualObject);
    }

    /// <summary>
    /// Returns the value all edited items share, otherwise defaultValue; _editedBulkheads must be
    /// non-empty because First throws on an empty list. In default mode with user modes, every item
    /// in every user mode is compared with the first item's value in the first user mode. For
    /// example, calculation types 0 and 0 in mode A but 0 and 1 in mode B yield -1. Each comparison
    /// is against the first value, so with a tolerance of 0.1 the values 10.00 and 10.05 show as
    /// 10.00.
    /// </summary>
    private T PropertyValue<T>(Func<IRibItem, Guid, T> propertyValue, Func<T, T, bool> equality, T defaultValue) {
      var firstBulkhead = _editedBulkheads.First();
      var firstVentModeId = _ventModes.FirstOrDefault()?.Id ?? IoC.Scene.DefaultVentMode;

      if (IsDefaultVentMode && _ventModes.Any()) {
        var firstValue = propertyValue(firstBulkhead, firstVentModeId);
        if (!_editedBulkheads.Any(editedBulkhead =>
                                    _ventModes.Select(ventMode => propertyValue(editedBulkhead, ventMode.Id))
                                              .Any(value => !equality(value, firstValue)))) {
          return firstValue;
        }
      } else {
        var firstValue = propertyValue(firstBulkhead, CurrentVentModeId);
        if (_editedBulkheads.All(editedBulkhead =>
                                   equality(propertyValue(editedBulkhead, CurrentVentModeId), firstValue))) {
          return firstValue;
        }
      }

      return defaultValue;
    }

    /// <summary>
    /// Mirrors PropertyValue: in default mode the one value is written into every user mode,
    /// replacing any per-mode values.
    /// </summary>
    private void SetPropertyValue<T>(IRibItem bulkhead, Action<IRibItem, Guid, T> setAction, T value) {
      if (IsDefaultVentMode && _ventModes.Count > 0) {
        foreach (var ventMode in _ventModes) {
          setAction(bulkhead, ventMode.Id, value);
        }
      } else {
        setAction(bulkhead, CurrentVentModeId, value);
      }
    }

    private void Init(IVisualObject visualObject) {
      // The list comes from the current selection; visualObject only decides below whether the
      // selector is repopulated.
      _editedBulkheads.Clear();
      _editedBulkheads.AddRange(SelectedBulkheads);
      if (!_editedBulkheads.Any()) {
        return;
      }

      // Refreshed before any PropertyValue call, because reads under the default mode depend on
      // it.
      _ventModes = VentModeService.Default.VentModes.OfType<UserVentMode>().ToList();

      // Сопротивление
      _cbResistanceType.SelectedIndex = PropertyValue((ribItem, mode) => (Int32)ribItem.RCalculationType(mode),
                                                      (value1, value2) => value1 == value2, -1);
      // Called directly because SelectionChanged does not fire when the loaded index equals the
      // previous one, and group visibility must still follow it.
      CbResistanceTypeChanged(this, null);

      // Сопротивление - Проектный расчёт - Пользовательское значение аэропроницаемости
      _cbPermeabilityIsUserDefined.IsChecked = PropertyValue<Boolean?>((ribItem, mode) => ribItem.SealPermeabilityIsUserDefined(mode),
                                                                       (value1, value2) => value1 == value2, null);
      // Called directly so the read-only state and the permeability text follow the loaded check
      // state.
      CbPermeabilityIsUserDefinedChanged(this, null);

      // Сопротивление - Параметры ВДС
      // Сопротивление - Параметры ВДС - Вентиляционный расход
      var qValue = PropertyValue<Double?>((ribItem, mode) => ribItem.BulkheadVentSurveyQ(mode),
                                          (value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.1,
                                          null);

      UIControlHelpers.ConfigureByValue(_tbQ, AirQQuantity.IdValue, qValue);

      // Сопротивление - Параметры ВДС - TgD - depression delta
      var pDeltaValue = PropertyValue<Double?>((ribItem, mode) => ribItem.BulkheadAirPDelta(mode),
                                               (value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.1,
                                               null);

      UIControlHelpers.ConfigureByValue(_tbDeltaP, AirPressureQuantity.IdValue, pDeltaValue);

      // Сопротивление - Пользовательские параметры - Пользовательское сопротивление
      var resistance = PropertyValue<Double?>((ribItem, mode) => ribItem.BulkheadUserDefinedR(mode),
                                              (value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 1e-05,
                                              null);
      UIControlHelpers.ConfigureByValue(_tbResistance, AirResistanceQuantity.IdValue, resistance);

      // Сопротивление - Пользовательские параметры - Результат
      DisplayResistance();

      // DeltaP
      DisplayDepressionDelta();

      // The vent-mode setter passes null, so the selector is repopulated only on Initialize and
      // after calculations.
      if (visualObject is null) {
        return;
      }

      _ventModeSelector.PopulateVentModes();
    }

    private void DisplayResistance() {
      var unitStr = IoC.UnitStr(AirResistanceQuantity.IdValue);

      // With several items the calculated value is not computed; a placeholder is shown.
      if (_editedBulkheads.Count > 1) {
        _tCalculatedResistance.Text = "R = <...> " + unitStr;
        return;
      }

      // For a single item under the default mode, the value still has to agree across all user
      // modes, or the placeholder appears.
      var resistance = PropertyValue<Double?>((ribItem, mode) => ribItem.CalculateBulkheadR(mode),
                                              (value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 1e-05,
                                              null);

      _tCalculatedResistance.Text = resistance.HasValue
                                      ? "R = " + IoC.UnitDisplayValueStr(AirResistanceQuantity.IdValue, resistance, true, false)
                                      + " " + unitStr
                                      : "R = <...> " + unitStr;
    }

    private void DisplayDepressionDelta() {
      var depressionDelta = PropertyValue<Double?>((ribItem, mode) => ribItem.TgdBulkheadAirPDelta(mode),
                                                   (value1, value2) => value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 0.001,
                                                   null);

      UIControlHelpers.ConfigureByValue(_tbCalculatedDeltaP, AirPressureQuantity.IdValue, depressionDelta);
    }

    /// <summary>
    /// Index 0 shows the project group, 1 the survey group and 2 the user-defined group; -1, from
    /// mixed values, hides all three. Save casts the same index to AirRCalculationTypes.
    /// </summary>
    private void CbResistanceTypeChanged(Object sender, SelectionChangedEventArgs e) {
      _gProjectParams.Visibility = Visibility.Collapsed;
      _gUserDefinedParams.Visibility = Visibility.Collapsed;
      _gVdsParams.Visibility = Visibility.Collapsed;

      switch (_cbResistanceType.SelectedIndex) {
        case 0:
          _gProjectParams.Visibility = Visibility.Visible;
          break;
        case 1:
          _gVdsParams.Visibility = Visibility.Visible;
          break;
        case 2:
          _gUserDefinedParams.Visibility = Visibility.Visible;
          break;
      }
    }

    private void CbPermeabilityIsUserDefinedChanged(Object sender, RoutedEventArgs e) {
      // Both unchecked and indeterminate keep the box read-only.
      _tbPermeability.IsReadOnly = !(_cbPermeabilityIsUserDefined.IsChecked == true);
      // True only for an unchecked box; the indeterminate state reads the user-defined values.
      var isNotUserDefined = _cbPermeabilityIsUserDefined.IsChecked == false;

      // When not user-defined, the value comes from the permeability service by item code and is
      // the same in every mode; values count as equal within 1e-06.
      var resistanceValue = PropertyValue<Double?>((ribItem, mode) => isNotUserDefined
                                                                        ? BulkheadPermeabilityService
                                                                         .Default.AirPermeability(ribItem.ItemCode)
                                                                         .AirPermeability
                                                                        : ribItem.SealUserDefinedPermeability(mode),
                                                   (value1, value2) =>
                                                     value1.HasValue && value2.HasValue && Math.Abs(value1.Value - value2.Value) < 1e-06,
                                                   null);

      UIControlHelpers.ConfigureByValue(_tbPermeability, BulkheadAirPermeabilityQuantity.IdValue, resistanceValue);
    }

    public ISceneCommand Save() {
      // A hidden panel writes nothing; both paths return null.
      if (!PanelIsVisible) {
        return null;
      }

      foreach (var editedBulkhead in _editedBulkheads) {
        // Сопротивление - Тип расчёта
        if (_cbResistanceType.SelectedIndex != -1) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetRCalculationType(value, mode),
                           (AirRCalculationTypes)_cbResistanceType.SelectedIndex);
        }

        // Сопротивление - Проектный расчёт - Пользовательское значение аэропроницаемости
        if (_cbPermeabilityIsUserDefined.IsChecked.HasValue) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetSealPermeabilityIsUserDefined((Boolean)value, mode),
                           _cbPermeabilityIsUserDefined.IsChecked);
        }

        // Сопротивление - Проектный расчёт - Пользовательская аэропроницаемость
        Double? newResistanceValue = null;
        // If no value is delivered to the callback, the local stays null and the write below is
        // skipped, leaving the property unchanged.
        UIControlHelpers.ReadValue(_tbPermeability, BulkheadAirPermeabilityQuantity.IdValue, false, permeability => {
          newResistanceValue = permeability;
        });

        if (newResistanceValue != null) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetSealUserDefinedPermeability((Double)value, mode), newResistanceValue);
        }

        // Сопротивление - Пользовательские параметры - Пользовательское сопротивление
        Double? resistanceR = null;
        UIControlHelpers.ReadValue(_tbResistance, AirResistanceQuantity.IdValue, false, resistance => {
          resistanceR = resistance;
        });

        if (resistanceR != null) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetBulkheadUserDefinedR((Double)value, mode), resistanceR);
        }

        // Сопротивление - Параметры ВДС - Вентиляционный расход
        Double? qValue = null;
        UIControlHelpers.ReadValue(_tbQ, AirQQuantity.IdValue, false, q => {
          qValue = q;
        });

        if (qValue != null) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetBulkheadVentSurveyQ((Double)value, mode), qValue);
        }

        // Сопротивление - Параметры ВДС - TgD - depression delta
        Double? pDeltaValue = null;
        UIControlHelpers.ReadValue(_tbDeltaP, AirPressureQuantity.IdValue, false, pDelta => {
          pDeltaValue = pDelta;
        });

        if (pDeltaValue != null) {
          SetPropertyValue(editedBulkhead, (ribItem, mode, value) => ribItem.SetBulkheadAirPDelta((Double)value, mode), pDeltaValue);
        }

        // Re-render each rib after its properties change.
        editedBulkhead.Rib?.Render(false);
      }

      return null;
    }
    #endregion

    public bool PanelIsVisible { get; set; }

    public bool IsResizable => false;

    private void TbPermeabilityExtraButtonClick(Object sender, EventArgs e) {
      // A null result from the dictionary leaves the current text unchanged.
      var newResistanceValue = BulkheadPermeabilityAndEnergyOfDestructionVM.AirPermeabilityFromDictionary();
      if (newResistanceValue != null) {
        UIControlHelpers.Configure(_tbPermeability, BulkheadAirPermeabilityQuantity.IdValue, newResistanceValue);
      }
    }

    public Guid CurrentVentModeId {
      get => _currentVentModeId;
      // Save runs before the id changes, so the edits go to the mode they were made in; Init then
      // reloads under the new mode. An unchanged id skips both steps.
      set {
        if (_currentVentModeId == value) {
          return;
        }

        Save();
        _currentVentModeId = value;
        Init(null);
      }
    }

    /// <summary>
    /// Decides whether reads and writes cover all user modes or only the current one.
    /// </summary>
    public Boolean IsDefaultVentMode => CurrentVentModeId == IoC.Scene.DefaultVentMode;
  }
}

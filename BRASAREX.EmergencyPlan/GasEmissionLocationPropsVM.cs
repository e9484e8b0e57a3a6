/*
 * Edits the gas emission parameters of one or more rib items for one gas at a time, and shows one
 * shared value per field. Each getter loads its field lazily through ForAllItems, which yields the
 * value all items share or null when they differ, and caches it in display units. Each setter
 * stores its value, then Save writes every non-null cached field to all items for the current gas,
 * converted back to internal units. Changing CurrentGasType saves pending values under the old
 * gas, clears the caches and raises change notifications, so the bound getters reload from the
 * items for the new gas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.EmergencyPlan
{
    internal class GasEmissionLocationPropsVM : ViewModelBase
    {
        /// <summary>
        /// Separates the per-gas lines of CalculatedConcentrationsText.
        /// </summary>
        private const string delimiter = "\n";

        /// <summary>
        /// Labels that start each gas line of CalculatedConcentrationsText; the methane label also
        /// starts the zero fallback line.
        /// </summary>
        private const string methanePrefix = "CH4";

        private const string carbonMonoxidePrefix = "CO";

        private const string hydrogenPrefix = "H2";

        /// <summary>
        /// Items edited together: every write goes to each of them, and every read compares them.
        /// </summary>
        private readonly List<IRibItem> _ribItems;

        /// <summary>
        /// Gas that the four cached fields below belong to; Save switches on it to pick which item
        /// setters to call.
        /// </summary>
        private GasEmissionTypes _currentGasType = GasEmissionTypes.Methane;

        /// <summary>
        /// Cache for GasReleaseType; null means either not loaded yet or that the items disagree,
        /// and in the second case each read recomputes it. The three caches below follow the same
        /// rule and hold display-unit values.
        /// </summary>
        private GasReleaseTypes? _gasReleaseType;

        private double? _emissionIntensity;

        private double? _consumptionRib;

        private double? _measuredConcentration;

        public GasEmissionLocationPropsVM(List<IRibItem> ribItems)
        {
            _ribItems = ribItems ?? throw new ArgumentNullException(nameof(ribItems));
            // Notifies every bound property so the view reads its initial values through the lazy
            // getters.
            Refresh();
        }

        public string CalculatedConcentrationsText
        {
            get
            {
                var methaneUnitName = IoC.UnitStr(ConcentrationUnitByType(GasEmissionTypes.Methane));

                // With several items no computed concentrations are shown: each gas gets a
                // placeholder line with its unit.
                if (_ribItems.Count > 1)
                {
                    var carbonMonoxideUnitName = IoC.UnitStr(ConcentrationUnitByType(GasEmissionTypes.CarbonMonoxide));
                    var hydrogenUnitName = IoC.UnitStr(ConcentrationUnitByType(GasEmissionTypes.Hydrogen));
                    return $"{methanePrefix} = <...> {methaneUnitName}{delimiter}" +
                           $"{carbonMonoxidePrefix} = <...> {carbonMonoxideUnitName}{delimiter}" +
                           $"{hydrogenPrefix} = <...> {hydrogenUnitName}";
                }

                // From here the list has at most one item; an empty list gives an empty string.
                var ribItem = _ribItems.FirstOrDefault();
                if (ribItem == null)
                    return string.Empty;

                // A gas whose calculated concentration is not positive yields an empty string and
                // is dropped. For example, methane at 0.4 with CO and H2 at 0 leaves only the CH4
                // line.
                var concentration = new List<string>
                {
                    GetCalculatedConcentration(ribItem, GasEmissionTypes.Methane, methanePrefix),
                    GetCalculatedConcentration(ribItem, GasEmissionTypes.CarbonMonoxide, carbonMonoxidePrefix),
                    GetCalculatedConcentration(ribItem, GasEmissionTypes.Hydrogen, hydrogenPrefix)
                }.Where(c => !string.IsNullOrEmpty(c)).ToList();

                // When no gas has a positive concentration, a zero methane line is shown instead
                // of an empty text.
                if (!concentration.Any())
                    return $"{methanePrefix} = 0 {methaneUnitName}";

                return string.Join(delimiter, concentration);
            }
        }

        public GasEmissionTypes CurrentGasType
        {
            get => _currentGasType;
            set
            {
                if (_currentGasType == value) return;
                // Save runs before the assignment because it switches on CurrentGasType, so
                // pending values are written under the old gas; after the assignment they would
                // land on the new one.
                Save();
                _currentGasType = value;
                // Clearing the caches makes the getters reload from the items for the new gas when
                // Refresh notifies the view.
                _gasReleaseType = null;
                _consumptionRib = null;
                _measuredConcentration = null;
                _emissionIntensity = null;
                Refresh();
            }
        }

        /// <summary>
        /// Reading GasReleaseType here may trigger its lazy load; a null release type collapses
        /// both panels.
        /// </summary>
        public Visibility ByIntensityVisibility => GasReleaseType == GasReleaseTypes.ByIntensity
            ? Visibility.Visible
            : Visibility.Collapsed;

        public Visibility ByMeasurementsVisibility => GasReleaseType == GasReleaseTypes.ByMeasurements
            ? Visibility.Visible
            : Visibility.Collapsed;

        public GasReleaseTypes? GasReleaseType
        {
            get
            {
                if (_gasReleaseType.HasValue) return _gasReleaseType;
                // The release type is shared only if it is equal on every item; otherwise the
                // result is null.
                _gasReleaseType =
                    ForAllItems(item => RibItemProperties.GasEmissionParametersType(item, CurrentGasType), (t1, t2) => t1 == t2);

                return _gasReleaseType;
            }
            set
            {
                _gasReleaseType = value;
                // Save writes every cached field that holds a value to all items, not only this
                // one.
                Save();
                RaisePropertyChanged(nameof(GasReleaseType));
                RaisePropertyChanged(nameof(ByIntensityVisibility));
                RaisePropertyChanged(nameof(ByMeasurementsVisibility));
                RaisePropertyChanged(nameof(MeasuredConcentrationUnitId));
                RaisePropertyChanged(nameof(MeasuredConcentrationUnit));
                RaisePropertyChanged(nameof(MeasuredConcentrationDigitsAfterComma));
                RaisePropertyChanged(nameof(CalculatedConcentrationsText));
            }
        }

        public double? EmissionIntensity
        {
            get
            {
                if (_emissionIntensity.HasValue) return _emissionIntensity;
                // Values within 0.01 of the first item's value count as equal. For example, 2.0
                // and 2.004 give the first item's 2.0, while 2.0 and 2.02 give null.
                _emissionIntensity = ForAllItems<double?>(
                    item => RibItemProperties.GasEmissionLocationIntensity(item, CurrentGasType), (t1, t2) => Math.Abs(t1.Value - t2.Value) < 0.01);
                // Converted to display units for the view; Save converts back with
                // UnitInternalValue before writing.
                _emissionIntensity = IoC.UnitDisplayValue(GasEmissionQuantity.IdValue, _emissionIntensity, roundValue: true);
                return _emissionIntensity;
            }
            set
            {
                _emissionIntensity = value;
                Save();
                RaisePropertyChanged(nameof(EmissionIntensity));
                RaisePropertyChanged(nameof(CalculatedConcentrationsText));
            }
        }

        public string EmissionIntensityUnit => IoC.UnitStr(GasEmissionQuantity.IdValue);

        public int EmissionIntensityDigitsAfterComma => IoC.DigitsAfterComma(GasEmissionQuantity.IdValue);

        public double? ConsumptionRib
        {
            get
            {
                if (_consumptionRib.HasValue) return _consumptionRib;
                _consumptionRib = ForAllItems<double?>(
                    item => RibItemProperties.GasEmissionConsumptionRib(item, CurrentGasType), (t1, t2) => Math.Abs(t1.Value - t2.Value) < 0.01);
                // Same sharing rule and display conversion as EmissionIntensity, using the
                // AirQQuantity unit.
                _consumptionRib = IoC.UnitDisplayValue(AirQQuantity.IdValue, _consumptionRib, roundValue: true);
                return _consumptionRib;
            }
            set
            {
                _consumptionRib = value;
                Save();
                RaisePropertyChanged(nameof(ConsumptionRib));
                RaisePropertyChanged(nameof(CalculatedConcentrationsText));
            }
        }

        public string ConsumptionRibUnit => IoC.UnitStr(AirQQuantity.IdValue);

        public int ConsumptionRibDigitsAfterComma => IoC.DigitsAfterComma(AirQQuantity.IdValue);

        public double? MeasuredConcentration
        {
            get
            {
                if (_measuredConcentration.HasValue) return _measuredConcentration;
                _measuredConcentration = ForAllItems<double?>(
                    item => RibItemProperties.GasEmissionMeasuredConcentration(item, CurrentGasType), (t1, t2) => Math.Abs(t1.Value - t2.Value) < 0.01);
                // The display unit depends on the current gas, so this cache is valid only for the
                // gas it was loaded for. The CurrentGasType setter keeps that true by clearing the
                // cache.
                _measuredConcentration = IoC.UnitDisplayValue(MeasuredConcentrationUnitId, _measuredConcentration, roundValue: true);
                return _measuredConcentration;
            }
            set
            {
                _measuredConcentration = value;
                Save();
                RaisePropertyChanged(nameof(MeasuredConcentration));
                RaisePropertyChanged(nameof(CalculatedConcentrationsText));
            }
        }

        /// <summary>
        /// GasEmissionTypes.None maps to the methane unit, so this is defined for every declared
        /// gas type.
        /// </summary>
        public Guid MeasuredConcentrationUnitId => ConcentrationUnitByType(CurrentGasType);

        public string MeasuredConcentrationUnit => IoC.UnitStr(MeasuredConcentrationUnitId);

        public int MeasuredConcentrationDigitsAfterComma => IoC.DigitsAfterComma(MeasuredConcentrationUnitId);

        /// <summary>
        /// Writes the cached fields to each item through the setters of the current gas. With
        /// GasEmissionTypes.None nothing is written, and an undeclared enum value throws.
        /// </summary>
        private void Save()
        {
            foreach (var ribItem in _ribItems)
            {
                switch (CurrentGasType)
                {
                    case GasEmissionTypes.None:
                        break;
                    case GasEmissionTypes.Methane:
                        SaveMethane(ribItem);
                        break;
                    case GasEmissionTypes.CarbonMonoxide:
                        SaveCarbonMonoxide(ribItem);
                        break;
                    case GasEmissionTypes.Hydrogen:
                        SaveHydrogen(ribItem);
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Each field is written only if it holds a value, so a field left null because the items
        /// disagree keeps each item's own stored value.
        /// </summary>
        private void SaveMethane(IRibItem ribItem)
        {
            if (_consumptionRib.HasValue)
                RibItemProperties.SetMethaneConsumptionRib(ribItem,
                    IoC.UnitInternalValue(AirQQuantity.IdValue, _consumptionRib, roundValue: true).Value);
            if (_measuredConcentration.HasValue)
                RibItemProperties.SetMethaneMeasuredConcentration(ribItem,
                    IoC.UnitInternalValue(ConcentrationUnitByType(GasEmissionTypes.Methane), _measuredConcentration, roundValue: true).Value);
            if (_emissionIntensity.HasValue)
                RibItemProperties.SetMethaneEmissionIntensity(ribItem,
                    IoC.UnitInternalValue(GasEmissionQuantity.IdValue, _emissionIntensity, roundValue: true).Value);
            if (_gasReleaseType.HasValue)
                RibItemProperties.SetMethaneEmissionParametersType(ribItem, _gasReleaseType.Value);
        }

        private void SaveCarbonMonoxide(IRibItem ribItem)
        {
            if (_consumptionRib.HasValue)
                RibItemProperties.SetCarbonMonoxideConsumptionRib(ribItem,
                    IoC.UnitInternalValue(AirQQuantity.IdValue, _consumptionRib, roundValue: true).Value);
            if (_measuredConcentration.HasValue)
                RibItemProperties.SetCarbonMonoxideMeasuredConcentration(ribItem,
                    IoC.UnitInternalValue(ConcentrationUnitByType(GasEmissionTypes.CarbonMonoxide), _measuredConcentration, roundValue: true).Value);
            if (_emissionIntensity.HasValue)
                RibItemProperties.SetCarbonMonoxideEmissionIntensity(ribItem,
                    IoC.UnitInternalValue(GasEmissionQuantity.IdValue, _emissionIntensity, roundValue: true).Value);
            if (_gasReleaseType.HasValue)
                RibItemProperties.SetCarbonMonoxideEmissionParametersType(ribItem, _gasReleaseType.Value);
        }

        private void SaveHydrogen(IRibItem ribItem)
        {
            if (_consumptionRib.HasValue)
                RibItemProperties.SetHydrogenConsumptionRib(ribItem,
                    IoC.UnitInternalValue(AirQQuantity.IdValue, _consumptionRib, roundValue: true).Value);
            if (_measuredConcentration.HasValue)
                RibItemProperties.SetHydrogenMeasuredConcentration(ribItem,
                    IoC.UnitInternalValue(ConcentrationUnitByType(GasEmissionTypes.Hydrogen), _measuredConcentration, roundValue: true).Value);
            if (_emissionIntensity.HasValue)
                RibItemProperties.SetHydrogenEmissionIntensity(ribItem,
                    IoC.UnitInternalValue(GasEmissionQuantity.IdValue, _emissionIntensity, roundValue: true).Value);
            if (_gasReleaseType.HasValue)
                RibItemProperties.SetHydrogenEmissionParametersType(ribItem, _gasReleaseType.Value);
        }

        /// <summary>
        /// Returns the first item's value if equality holds between it and the value of every item,
        /// the first included; otherwise it returns default. An empty list also gives default.
        /// </summary>
        private T ForAllItems<T>(Func<IRibItem, T> propertyValue, Func<T, T, bool> equality)
        {
            if (_ribItems.Count == 0) return default;
            var firstItemValue = propertyValue(_ribItems[0]);
            if (!_ribItems.All(f => equality(propertyValue(f), firstItemValue))) return default;
            return firstItemValue;
        }

        private string GetCalculatedConcentration(IRibItem ribItem, GasEmissionTypes type, string prefix)
        {
            if (ribItem == null)
                throw new ArgumentNullException(nameof(ribItem));

            var result = string.Empty;
            var concentrationUnitByType = ConcentrationUnitByType(type);
            var value = RibItemProperties.CalculateGasConcentration(ribItem, type, true);
            // Only positive values produce text; zero or a negative value gives an empty string,
            // which the caller filters out.
            if (value.CompareTo(0.0) > 0)
                result = $"{prefix} = {IoC.UnitDisplayValueStr(concentrationUnitByType, value, true, false)} {IoC.UnitStr(concentrationUnitByType)}";
            return result;
        }

        private static Guid ConcentrationUnitByType(GasEmissionTypes type)
        {
            switch (type)
            {
                case GasEmissionTypes.Methane:
                    return MethaneConcentrationQuantity.IdValue;
                case GasEmissionTypes.CarbonMonoxide:
                    return CarbonMonoxideConcentrationQuantity.IdValue;
                case GasEmissionTypes.Hydrogen:
                    return HydrogenConcentrationQuantity.IdValue;
                case GasEmissionTypes.None:
                    return MethaneConcentrationQuantity.IdValue;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The getters are lazy, so raising these notifications makes bound controls read them
        /// again, which reloads any cleared cache.
        /// </summary>
        private void Refresh()
        {
            RaisePropertyChanged(nameof(CurrentGasType));
            RaisePropertyChanged(nameof(ByIntensityVisibility));
            RaisePropertyChanged(nameof(ByMeasurementsVisibility));
            RaisePropertyChanged(nameof(EmissionIntensity));
            RaisePropertyChanged(nameof(ConsumptionRib));
            RaisePropertyChanged(nameof(MeasuredConcentrationUnitId));
            RaisePropertyChanged(nameof(MeasuredConcentrationUnit));
            RaisePropertyChanged(nameof(MeasuredConcentrationDigitsAfterComma));
            RaisePropertyChanged(nameof(MeasuredConcentration));
            RaisePropertyChanged(nameof(GasReleaseType));
            RaisePropertyChanged(nameof(CalculatedConcentrationsText));
        }
    }
}

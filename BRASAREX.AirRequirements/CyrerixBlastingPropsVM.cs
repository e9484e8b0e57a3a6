/*
 * Exposes blasting parameters of one or more selected air components as bindable properties. Each
 * getter passes a per-component reader and a comparer to ForAllComponents, and each setter passes
 * a per-component writer to SaveAllComponents. Numeric getters convert the stored internal value
 * to display units with IoC.UnitDisplayValue, and setters convert back with IoC.UnitInternalValue
 * before saving, so each property pairs both directions with the same quantity id. Every setter
 * ignores a null value and raises change notification after saving; BlindHeading also notifies the
 * two visibility properties derived from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    class CyrerixBlastingPropsVM : AirComponentPropsVM
    {
        public CyrerixBlastingPropsVM(IList<IAirComponent> components) : base(components)
        {
        }

        public double? VentPeriod
        {
            get
            {
                // The comparer counts two values as matching only when both exist and differ by
                // less than 1. For example, 30.2 and 30.9 differ by 0.7 and match, while 30 and 31
                // differ by exactly 1 and do not; a null on either side never matches.
                return ForAllComponents(component => (double?)AirComponentProps.VentPeriod(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 1);
            }
            set
            {
                // Returning here when the value is cleared leaves every component unchanged and
                // raises no notification.
                if (!value.HasValue)
                    return;

                SaveAllComponents(component => AirComponentProps.SetVentPeriod(component, value.Value));
                RaisePropertyChanged();
            }
        }

        public double? ExplosiveMass
        {
            get
            {
                // Mass uses a finer tolerance of 0.1, so 12.34 and 12.40 match; the comparison is
                // made on internal values before conversion to display units.
                double? value = ForAllComponents(component => (double?)AirComponentProps.ExplosiveMass(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return IoC.UnitDisplayValue(ExplosiveMassQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                // The value is non-null after the check above, and the converted mass is computed
                // once and shared by every component's save.
                var mass = IoC.UnitInternalValue(ExplosiveMassQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetExplosiveMass(component, mass));
                RaisePropertyChanged();
            }
        }

        public string ExplosiveMassUnit => IoC.UnitStr(ExplosiveMassQuantity.IdValue);
        public int ExplisiveMassDigits => IoC.DigitsAfterComma(ExplosiveMassQuantity.IdValue);

        public double? RockVolume
        {
            get
            {
                // The getter passes 100 as a second argument to TotalVolume, while the setter
                // writes the volume with SetTotalVolume and no such argument.
                double? value = ForAllComponents(component => (double?)AirComponentProps.TotalVolume(component, 100),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 1);
                return IoC.UnitDisplayValue(RibVolumeQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var vol = IoC.UnitInternalValue(RibVolumeQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetTotalVolume(component, vol));
                RaisePropertyChanged();
            }
        }
        public string VolumeUnit => IoC.UnitStr(RibVolumeQuantity.IdValue);

        public int VolumeDigits => IoC.DigitsAfterComma(RibVolumeQuantity.IdValue);

        /// <summary>
        /// The list is read from the shared CyrerixLayerService.Default on each access, so every
        /// instance shows the same layers.
        /// </summary>
        public IEnumerable<CyrerixLayer> Layers => CyrerixLayerService.Default.Layers;

        public double? CrossArea
        {
            get
            {
                // Cross-section area has the tightest tolerance here, 0.01, so 4.005 and 4.012
                // match but 4.00 and 4.02 do not.
                double? value = ForAllComponents(component => (double?)AirComponentProps.RibCrossSectionArea(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);
                return IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetRibCrossSectionArea(component, area));
                RaisePropertyChanged();
            }
        }
        public string CrossAreaUnit => IoC.UnitStr(RibCrossAreaQuantity.IdValue);

        public int CrossAreaDigits => IoC.DigitsAfterComma(RibCrossAreaQuantity.IdValue);

        public Guid? LayerId
        {
            get
            {
                // Layer ids match only when exactly equal; with Guid?, two nulls also compare
                // equal.
                return ForAllComponents(component => AirComponentProps.LayerId(component),
                    (v1, v2) => v1 == v2);
            }
            set
            {
                if (!value.HasValue)
                    return;

                // An id the service cannot resolve is ignored, and no component is changed.
                var layer = CyrerixLayerService.Default.Layer(value.Value);
                if (layer == null)
                    return;

                // Besides the id, the layer's CH4 content and its variation coefficient are copied
                // onto each component, overwriting whatever gas values the component held.
                SaveAllComponents(component => {
                    AirComponentProps.SetLayerId(component, layer.Id);
                    AirComponentProps.SetCH4Content(component, layer.CH4Content);
                    AirComponentProps.SetCH4ContentVariationK(component, layer.CH4ContentVariationK);
                });
                RaisePropertyChanged();
            }
        }

        public bool? BlindHeading
        {
            get
            {
                // Unlike the double comparers, b1 == b2 on bool? treats two nulls as equal.
                return ForAllComponents(component => (bool?)AirComponentProps.BlindHeading(component),
                    (b1, b2) => b1 == b2);
            }
            set
            {
                if (!value.HasValue)
                    return;

                SaveAllComponents(component => AirComponentProps.SetBlindHeading(component, value.Value));
                RaisePropertyChanged();
                // The two visibility properties are computed from BlindHeading and have no setter,
                // so they must be notified here or bound views keep showing the old panel.
                RaisePropertyChanged(nameof(ThroughAirwayVibility));
                RaisePropertyChanged(nameof(BlindAirwayVibility));
            }
        }

        /// <summary>
        /// When BlindHeading reads as null, both comparisons are false, so both panels are
        /// collapsed.
        /// </summary>
        public Visibility ThroughAirwayVibility => BlindHeading == false ? Visibility.Visible : Visibility.Collapsed;
        public Visibility BlindAirwayVibility => BlindHeading == true ? Visibility.Visible : Visibility.Collapsed;

        public int? OreBreaking
        {
            get
            {
                // The enum is exposed as int? and compared by value; the setter casts the integer
                // back to OreBreakings with no range check here.
                return ForAllComponents(component => (int?)AirComponentProps.OreBreaking(component),
                    (v1, v2) => v1 == v2);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var oreBreaking = (OreBreakings)value.Value;
                SaveAllComponents(component => AirComponentProps.SetOreBreaking(component, oreBreaking));
                RaisePropertyChanged();
            }
        }

        public double? Width
        {
            get
            {
                double? value = ForAllComponents(component => (double?)AirComponentProps.RibWidth(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                // Width and Height both convert with RibPerimeterQuantity, whose unit and digits
                // are exposed as RibSizeUnit and RibSizeDigits.
                return IoC.UnitDisplayValue(RibPerimeterQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var width = IoC.UnitInternalValue(RibPerimeterQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetRibWidth(component, width));
                RaisePropertyChanged();
            }
        }

        public double? Height
        {
            get
            {
                double? value = ForAllComponents(component => (double?)AirComponentProps.RibHeight(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return IoC.UnitDisplayValue(RibPerimeterQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var height = IoC.UnitInternalValue(RibPerimeterQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetRibHeight(component, height));
                RaisePropertyChanged();
            }
        }

        public double? Length
        {
            get
            {
                // Length matches within 1, a coarser tolerance than the 0.1 used for width and
                // height.
                double? value = ForAllComponents(component => (double?)AirComponentProps.RibLength(component),
                    (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 1);
                return IoC.UnitDisplayValue(RibLengthQuantity.IdValue, value, true);
            }
            set
            {
                if (!value.HasValue)
                    return;

                var length = IoC.UnitInternalValue(RibLengthQuantity.IdValue, value, true).Value;
                SaveAllComponents(component => AirComponentProps.SetRibLength(component, length));
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unit strings and digit counts are fetched from IoC on each access rather than cached.
        /// </summary>
        public string RibLengthUnit => IoC.UnitStr(RibLengthQuantity.IdValue);
        public int RibLengthDigits => IoC.DigitsAfterComma(RibLengthQuantity.IdValue);
        public string RibSizeUnit => IoC.UnitStr(RibPerimeterQuantity.IdValue);
        public int RibSizeDigits => IoC.DigitsAfterComma(RibPerimeterQuantity.IdValue);
    }
}

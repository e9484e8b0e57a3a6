/*
 * Presents a set of selected air components as one editable group of miner settings for a WPF
 * view. Each getter reads one property from every component through ForAllComponents, passing an
 * equality test that decides whether the values agree. Each setter ignores null, converts from
 * display to internal units where the property has a unit, writes the value to every component
 * through SaveAllComponents, and raises change notifications. Choosing a miner model or a layer
 * copies catalogue data from MinerService or CyrerixLayerService into each component. The
 * Visibility properties are computed from the shared values, so the setters they depend on
 * re-raise them to keep the view's sections in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASAREX.WelmeRen.Common;
using static BRASAREX.WelmeRen.Common.IoC;

namespace BRASAREX.AirRequirements
{
    class CyrerixMinerPropsVM : AirComponentPropsVM
    {
        /// <summary>
        /// The component list goes to the base class, and every getter and setter below works on
        /// that same list through the base helpers.
        /// </summary>
        public CyrerixMinerPropsVM(IList<IAirComponent> miners) : base(miners) {}

        #region Miner
        /// <summary>
        /// The catalogue is sorted by DisplayName on each read for the picker; the selection binds
        /// through MinerModelId, not through these objects.
        /// </summary>
        public IEnumerable<StandardMiner> MinerModels => MinerService.Default.Miners.OrderBy(m => m.DisplayName);
        public Guid? MinerModelId
        {
            // Guid? compares with ==, so two components that both have no model id count as equal.
            get => ForAllComponents(miner => AirComponentProps.MinerModelId(miner), (id1, id2) => id1 == id2);
            set
            {
                if (!value.HasValue) return;
                Guid minerId = value.Value;
                // The id is looked up before anything is written, so an id with no catalogue entry
                // leaves every component unchanged.
                StandardMiner miner = MinerService.Default.Miner(minerId);
                if (miner == null) return;
                SaveAllComponents(i =>
                {
                    // The model id and all the copied miner data are set inside one
                    // SaveAllComponents call, so each component gets the id together with the
                    // matching catalogue values.
                    AirComponentProps.SetMinerModelId(i, minerId);

                    AirComponentProps.SetMinerType(i, miner.MinerType);
                    // Performance is scaled by 60 before storing, so a catalogue Performance of 2
                    // is saved as 120.
                    AirComponentProps.SetLoadingPerformance(i, miner.Performance * 60);  //kg/min
                    AirComponentProps.SetMinerWidth(i, miner.MinerWidth);
                    AirComponentProps.SetMinerSpeed(i, miner.MinerSpeed);
                    AirComponentProps.SetEnginePower(i, miner.Power);
                    AirComponentProps.SetEngineEfficiency(i, miner.Efficiency);
                    AirComponentProps.SetCutterType(i, miner.CutterType);
                });
                RaisePropertyChanged(nameof(MinerModelId));

                // These four visibilities read MinerModelId or MinerModel, which changed above, so
                // they are raised here; otherwise the view would keep the sections of the previous
                // model.
                RaisePropertyChanged(nameof(MinerPropsVibility));
                RaisePropertyChanged(nameof(DustPropsVisibility));
                RaisePropertyChanged(nameof(LongwallPropsVisibility));
                RaisePropertyChanged(nameof(AirwayPropsVisibility));
            }
        }
        /// <summary>
        /// Resolves the shared model id through the catalogue and returns null when the components
        /// do not give a common id.
        /// </summary>
        public StandardMiner MinerModel
        {
            get
            {
                var id = MinerModelId;
                return id.HasValue ? MinerService.Default.Miner(id.Value) : null;
            }
        }
        #endregion Miner

        #region CH4
        /// <summary>
        /// Only shows the miner section when MinerModelId yields a value.
        /// </summary>
        public System.Windows.Visibility MinerPropsVibility =>
            MinerModelId.HasValue ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        public bool? HasRelativeCH4Content
        {
            // The cast turns the stored bool into bool? so the selector matches the property type,
            // which is nullable for binding.
            get => ForAllComponents(miner => (bool?)AirComponentProps.HasRelativeCH4Content(miner), (value1, value2) => value1 == value2);
            set
            {
                if (!value.HasValue) return;
                bool hasContent = value.Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetHasRelativeCH4Content(miner, hasContent);
                });
                RaisePropertyChanged(nameof(HasRelativeCH4Content));
                // RelativeCH4ContentVisibility shows on true and LayerVisibility on false, so both
                // are raised; when the getter yields null, neither section shows.
                RaisePropertyChanged(nameof(RelativeCH4ContentVisibility));

                RaisePropertyChanged(nameof(LayerVisibility));
            }
        }

        public double? RelativeCH4Content
        {
            get
            {
                // The 0.0001 tolerance is applied to the stored internal values, before
                // UnitDisplayValue converts them, and a null on either side counts as a mismatch.
                var ch4 = ForAllComponents(miner => (double?)AirComponentProps.RelativeCH4Content(miner), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.0001);
                return UnitDisplayValue(RelativeGasContentQuantity.IdValue, ch4);
            }
            set
            {
                if (!value.HasValue) return;
                // The entered value is in the display unit of RelativeGasContentQuantity and is
                // converted to the internal unit before saving, the reverse of the getter.
                double ch4Content = UnitInternalValue(RelativeGasContentQuantity.IdValue, value.Value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetRelativeCH4Content(miner, ch4Content);
                });
                RaisePropertyChanged(nameof(RelativeCH4Content));
            }
        }
        public string RelativeCH4ContentUnit => UnitStr(RelativeGasContentQuantity.IdValue);
        public int RelativeCH4ContentDigits => DigitsAfterComma(RelativeGasContentQuantity.IdValue);
        public System.Windows.Visibility RelativeCH4ContentVisibility =>
            (HasRelativeCH4Content == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        /// <summary>
        /// Unlike MinerModels, the layer list is passed on in the service's own order.
        /// </summary>
        public IEnumerable<CyrerixLayer> Layers => CyrerixLayerService.Default.Layers;
        public Guid? LayerId
        {
            get => ForAllComponents(miner => AirComponentProps.LayerId(miner), (id1, id2) => id1 == id2);
            set
            {
                if (!value.HasValue) return;
                Guid layerId = value.Value;
                // An id with no matching layer returns before any write, so no component gets a
                // layer id without its CH4 data.
                CyrerixLayer layer = CyrerixLayerService.Default.Layer(layerId);
                if (layer == null) return;
                SaveAllComponents(miner => {
                    AirComponentProps.SetLayerId(miner, layerId);
                    // The layer's CH4 content and variation factor are copied into each component;
                    // the relative CH4 value is left as it was.
                    AirComponentProps.SetCH4Content(miner, layer.CH4Content);
                    AirComponentProps.SetCH4ContentVariationK(miner, layer.CH4ContentVariationK);
                });
                RaisePropertyChanged(nameof(LayerId));
            }
        }
        /// <summary>
        /// Layer selection only shows when relative CH4 content is switched off on the components,
        /// the opposite of RelativeCH4ContentVisibility.
        /// </summary>
        public System.Windows.Visibility LayerVisibility =>
            (HasRelativeCH4Content == false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        public double? InitialCH4C
        {
            get
            {
                // Concentrations within 0.01 of each other in internal units count as one shared
                // value.
                var ch4c = ForAllComponents(miner => (double?)AirComponentProps.InitialGasC(miner), (c1, c2) => c1.HasValue && c2.HasValue && Math.Abs(c1.Value - c2.Value) < 0.01);
                return UnitDisplayValue(GasConcentrationQuantity.IdValue, ch4c);
            }
            set
            {
                if (!value.HasValue) return;
                // Converted with GasConcentrationQuantity, the same quantity the getter uses for
                // display, so a value read and written back stays in one unit.
                double ch4 = UnitInternalValue(GasConcentrationQuantity.IdValue, value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetInitialGasC(miner, ch4);
                });
                RaisePropertyChanged(nameof(InitialCH4C));
            }
        }
        public string GasCUnit => UnitStr(GasConcentrationQuantity.IdValue);
        public int GasCDigits => DigitsAfterComma(GasConcentrationQuantity.IdValue);
        #endregion CH4

        #region Temperature
        public bool? TemperatureIsUserDefined
        {
            // Nullable bools compare with ==, so components count as agreeing only when all flags
            // are the same.
            get => ForAllComponents(miner => (bool?)AirComponentProps.AirTemperatureIsUserDefined(miner), (v1, v2) => v1 == v2);
            set
            {
                if (!value.HasValue) return;
                SaveAllComponents(miner => {
                    // The lambda captures value, whose HasValue was checked above, so value.Value
                    // is read once per component.
                    AirComponentProps.SetAirTemperatureIsUserDefined(miner, value.Value);
                });
                RaisePropertyChanged(nameof(TemperatureIsUserDefined));
                // TemperatureVisibility shows on true and DepthVisibility on false, so both are
                // raised; with no common flag, neither field shows.
                RaisePropertyChanged(nameof(DepthVisibility));
                RaisePropertyChanged(nameof(TemperatureVisibility));
            }
        }
        public double? InputTemperature
        {
            get
            {
                // Temperatures within 0.1 in internal units count as equal; a component with no
                // temperature makes the comparison fail.
                var t = ForAllComponents(miner => (double?)AirComponentProps.AirTemperature(miner), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return UnitDisplayValue(AirTemperatureQuantity.IdValue, t);
            }
            set
            {
                if (!value.HasValue) return;
                double temperature = UnitInternalValue(AirTemperatureQuantity.IdValue, value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetAirTemperature(miner, temperature);
                });
                RaisePropertyChanged(nameof(InputTemperature));
            }
        }
        public string TemperatureUnit => UnitStr(AirTemperatureQuantity.IdValue);
        public int TemperatureDigits => DigitsAfterComma(AirTemperatureQuantity.IdValue);

        public System.Windows.Visibility TemperatureVisibility =>
            (TemperatureIsUserDefined == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        public double? Depth
        {
            get
            {
                // Depths count as equal when they differ by less than 1 internal unit, before
                // conversion to the ElevationQuantity display unit.
                var d = ForAllComponents(miner => (double?)AirComponentProps.Depth(miner), (d1, d2) => d1.HasValue && d2.HasValue && Math.Abs(d1.Value - d2.Value) < 1);
                return UnitDisplayValue(ElevationQuantity.IdValue, d);
            }
            set
            {
                if (!value.HasValue) return;
                double depth = UnitInternalValue(ElevationQuantity.IdValue, value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetDepth(miner, depth);
                });
                RaisePropertyChanged(nameof(Depth));
            }
        }
        public string DepthUnit => UnitStr(ElevationQuantity.IdValue);
        public int DepthDigits => DigitsAfterComma(ElevationQuantity.IdValue);
        /// <summary>
        /// Depth is offered only when the temperature is not user defined on the components.
        /// </summary>
        public System.Windows.Visibility DepthVisibility =>
            (TemperatureIsUserDefined == false) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        #endregion Temperature

        #region Dust
        public int? DustCollectorCount
        {
            // The int read from each component is cast to int? to match the property, and the
            // counts must match exactly.
            get => ForAllComponents(miner => (int?)AirComponentProps.DustCollectorCount(miner), (c1, c2) => c1 == c2);
            set
            {
                if (!value.HasValue) return;
                SaveAllComponents(miner => {
                    AirComponentProps.SetDustCollectorCount(miner, value.Value);
                });
                RaisePropertyChanged(nameof(DustCollectorCount));
            }
        }
        public double? MaxDustContent
        {
            get
            {
                // Dust contents differ by less than 1 internal unit to count as the same value.
                var dc = ForAllComponents(miner => (double?)AirComponentProps.MaxDustContent(miner), (c1, c2) => c1.HasValue && c2.HasValue && Math.Abs(c1.Value - c2.Value) < 1);
                return UnitDisplayValue(DustContentQuantity.IdValue, dc);
            }
            set
            {
                if (!value.HasValue) return;
                double content = UnitInternalValue(DustContentQuantity.IdValue, value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetMaxDustContent(miner, content);
                });
                RaisePropertyChanged(nameof(MaxDustContent));
            }
        }
        public string DustContentUnit => UnitStr(DustContentQuantity.IdValue);
        public int DustContentDigits => DigitsAfterComma(DustContentQuantity.IdValue);

        /// <summary>
        /// Reads MinerModel, so it depends on MinerModelId and is raised by that setter.
        /// </summary>
        public System.Windows.Visibility DustPropsVisibility
        {
            get
            {
                var miner = MinerModel;
                if (miner == null) return System.Windows.Visibility.Collapsed;
                // The dust section shows only for a resolved model whose CutterType is Drum; any
                // other cutter type, or no model, collapses it.
                if (miner.CutterType != CutterTypes.Drum) return System.Windows.Visibility.Collapsed;
                return System.Windows.Visibility.Visible;
            }
        }
        #endregion Dust

        #region Longwall Props
        /// <summary>
        /// With no resolved model, MinerModel?.MinerType is null, which never equals Flank, so the
        /// section is collapsed.
        /// </summary>
        public System.Windows.Visibility LongwallPropsVisibility =>
            (MinerModel?.MinerType == MinerTypes.Flank) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        public double? MinerHeight { 
            get
            {
                // Miner height uses RibPerimeterQuantity for units, the same quantity as
                // LongwallWidth, so RibSizeUnit and RibSizeDigits serve both fields.
                var a = ForAllComponents(miner => (double?)AirComponentProps.MinerHeight(miner), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return UnitDisplayValue(RibPerimeterQuantity.IdValue, a);
            }
            set
            {
                if (!value.HasValue) return;
                // The display value is converted with the same quantity the getter used, so a
                // round trip through the view keeps the stored unit.
                double height = UnitInternalValue(RibPerimeterQuantity.IdValue, value.Value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetMinerHeight(miner, height);
                });
                RaisePropertyChanged(nameof(MinerHeight));
            }
        }
        public string RibSizeUnit => UnitStr(RibPerimeterQuantity.IdValue);
        public int RibSizeDigits => DigitsAfterComma(RibPerimeterQuantity.IdValue);

        public double? LongwallWidth
        {
            get
            {
                // The longwall width is read from and written to the component's RibWidth
                // property.
                var w = ForAllComponents(miner => (double?)AirComponentProps.RibWidth(miner), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return UnitDisplayValue(RibPerimeterQuantity.IdValue, w);
            }
            set
            {
                if (!value.HasValue) return;
                double width = UnitInternalValue(RibPerimeterQuantity.IdValue, value.Value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetRibWidth(miner, width);
                });
                RaisePropertyChanged(nameof(LongwallWidth));
            }
        }
        /// <summary>
        /// Support catalogue entries for the picker, which binds the chosen id through
        /// SupportTypeId.
        /// </summary>
        public IEnumerable<StandardSupport> SupportTypes => SupportService.Default.Supports;
        public Guid? SupportTypeId
        {
            get => ForAllComponents(miner => AirComponentProps.SupportTypeId(miner), (v1, v2) => v1 == v2);
            set
            {
                if (!value.HasValue) return;
                SaveAllComponents(miner => {
                    // The id is saved as given to each component, without looking it up in
                    // SupportService.
                    AirComponentProps.SetSupportTypeId(miner, value.Value);
                });
                RaisePropertyChanged(nameof(SupportTypeId));
            }
        }

        /// <summary>
        /// Conveyor catalogue entries for the picker bound through ConveyorTypeId.
        /// </summary>
        public IEnumerable<StandardConveyor> ConveyorTypes => ConveyorService.Default.Conveyors;
        public Guid? ConveyorTypeId
        {
            get => ForAllComponents(miner => AirComponentProps.ConveyorTypeId(miner), (v1, v2) => v1 == v2);
            set
            {
                if (!value.HasValue) return;
                // As with supports, the chosen conveyor id is stored without a catalogue lookup.
                SaveAllComponents(miner => {
                    AirComponentProps.SetConveyorTypeId(miner, value.Value);
                });
                RaisePropertyChanged(nameof(ConveyorTypeId));
            }
        }

        public double? CrossArea
        {
            get
            {
                // Cross-section areas within 0.01 internal units count as one shared value.
                var a = ForAllComponents(miner => (double?)AirComponentProps.RibCrossSectionArea(miner), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);
                return UnitDisplayValue(RibCrossAreaQuantity.IdValue, a);
            }
            set
            {
                if (!value.HasValue) return;
                double crossArea = UnitInternalValue(RibCrossAreaQuantity.IdValue, value).Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetRibCrossSectionArea(miner, crossArea);
                });
                RaisePropertyChanged(nameof(CrossArea));
            }
        }
        public string CrossAreaUnit => UnitStr(RibCrossAreaQuantity.IdValue);
        public int CrossAreaDigits => DigitsAfterComma(RibCrossAreaQuantity.IdValue);
        #endregion Longwall Props

        #region Airway Props
        /// <summary>
        /// The airway section shows only for a resolved model of type Frontal, so no model or a
        /// Flank model collapses it.
        /// </summary>
        public System.Windows.Visibility AirwayPropsVisibility =>
            (MinerModel?.MinerType == MinerTypes.Frontal) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

        public bool? BlindHeading
        {
            get => ForAllComponents(miner => (bool?)AirComponentProps.BlindHeading(miner), (v1, v2) => v1 == v2);
            set
            {
                if (!value.HasValue) return;
                SaveAllComponents(miner => {
                    AirComponentProps.SetBlindHeading(miner, value.Value);
                });
                RaisePropertyChanged(nameof(BlindHeading));
                // VentilationMethodVisibility reads BlindHeading, so it is raised here to keep the
                // method picker in step with the flag.
                RaisePropertyChanged(nameof(VentilationMethodVisibility));
            }
        }
        public int? VentilationMethod
        {
            // The stored vent method is cast to int? so the view can bind it as a number, and
            // components must match exactly.
            get => ForAllComponents(miner => (int?)AirComponentProps.StopeVentMethod(miner), (v1, v2) => v1 == v2);
            set
            {
                if (!value.HasValue) return;
                // The integer from the view is cast back to StopeVentMethods before saving, the
                // reverse of the getter's cast.
                StopeVentMethods method = (StopeVentMethods)value.Value;
                SaveAllComponents(miner => {
                    AirComponentProps.SetStopeVentMethod(miner, method);
                });
                RaisePropertyChanged(nameof(VentilationMethod));
            }
        }
        public System.Windows.Visibility VentilationMethodVisibility
        {
            // Shows only when BlindHeading yields true; false or null hides the picker.
            get => (BlindHeading == true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }
        #endregion Airway Props
    }
}

/*
 * Presents the properties of a list of service-camera components as one set of bindable values for
 * editing. Each getter reads one property from each component through AirComponentProps and passes
 * it to the base class's ForAllComponents together with an equality test; numeric results are then
 * converted to display units through IoC. Each setter returns early on null, converts unit-bearing
 * input back to internal units, hands the write to SaveAllComponents and raises change
 * notifications. Enum-valued properties are exposed as integer indices. Visibility properties
 * derived from CameraType, GasWeldingType and the Has* flags decide which input groups are shown,
 * and the setters of those sources also notify the dependent visibilities so the view re-reads
 * them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Holds no state of its own; every value is read from, and written to, the component list
    /// handed to the base class.
    /// </summary>
    class CyrerixCameraPropsVM : AirComponentPropsVM
    {
        /// <summary>
        /// The component list goes straight to the base class, which both ForAllComponents and
        /// SaveAllComponents work on.
        /// </summary>
        public CyrerixCameraPropsVM(IList<IAirComponent> components) : base(components)
        {

        }

        #region Общие свойства

        /// <summary>
        /// Integer index of the camera type. The getter and setter must keep the same 0 to 4 order,
        /// and the visibility properties below test these raw indices.
        /// </summary>
        public int? CameraType
        {
            get
            { 
                
                // Plain == comparison, so two components with the same enum value count as equal.
                var value = ForAllComponents<ServiceCameraTypes?>(camera => AirComponentProps.ServiceCameraType(camera), (v1, v2) => v1 == v2);
                if (value == ServiceCameraTypes.AssemblyGallery)
                    return 0;
                if (value == ServiceCameraTypes.ElectricMachinesCamera)
                    return 1;
                if (value == ServiceCameraTypes.Garage)
                    return 2;
                if (value == ServiceCameraTypes.ExplosivesDepot)
                    return 3;
                if (value == ServiceCameraTypes.StorageOfFuelsAndLubricants)
                    return 4;
                // Any other enum value, MachineShop included, reads as -1. The getter never
                // returns null, so the visibility checks compare against concrete numbers.
                return -1;
            }
            set
            {
                // -1 is the getter's "no recognised type" index, so writing it back changes
                // nothing.
                if (value == null || value == -1)
                    return;

                // This default is kept for any index outside 0 to 4. For example, setting 5 stores
                // MachineShop, which the getter then reports as -1.
                var cameraType = ServiceCameraTypes.MachineShop;
                if (value == 0)
                    cameraType = ServiceCameraTypes.AssemblyGallery;
                if (value == 1)
                    cameraType = ServiceCameraTypes.ElectricMachinesCamera;
                if (value == 2)
                    cameraType = ServiceCameraTypes.Garage;
                if (value == 3)
                    cameraType = ServiceCameraTypes.ExplosivesDepot;
                if (value == 4)
                    cameraType = ServiceCameraTypes.StorageOfFuelsAndLubricants;

                SaveAllComponents(camera => AirComponentProps.SetServiceCameraType(camera, cameraType));
                // The four visibilities below depend on CameraType, so they must be re-notified
                // here or the view would keep showing the old groups.
                RaisePropertyChanged(nameof(CameraType));
                RaisePropertyChanged(nameof(VMinVisibility));
                RaisePropertyChanged(nameof(VolumeVisibility));
                RaisePropertyChanged(nameof(OperationsVisibility));
                RaisePropertyChanged(nameof(AirwayTextVisibility));
            }
        }

        #endregion

        #region Для п.2

        public Visibility VMinVisibility
        {
            get
            {
                // Visible only for indices 0, 2 and 3, that is AssemblyGallery, Garage and
                // ExplosivesDepot.
                if (CameraType != 2 && CameraType != 3 && CameraType != 0)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public double? RibCrossArea
        {
            get
            {
                // Two values count as the same when both are present and differ by less than 0.01
                // in internal units. For example, 2.004 and 2.009 match, while 2.0 and 2.02 do
                // not. A missing value never matches, not even another missing one.
                var value = ForAllComponents<double?>(camera => AirComponentProps.RibCrossSectionArea(camera), (v1,v2)=>v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);

                // The comparison above runs on internal values, and only the result is converted
                // for display.
                return IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                // Input arrives in display units and is stored in the internal unit of the same
                // quantity.
                double area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetRibCrossSectionArea(camera, area));
                RaisePropertyChanged(nameof(RibCrossArea));
            }
        }

        /// <summary>
        /// Unit label and decimal count come from the same quantity id as the value, so the label
        /// always matches the conversion.
        /// </summary>
        public string RibCrossAreaUnit => IoC.UnitStr(RibCrossAreaQuantity.IdValue);

        public int RibCrossAreaDigits => IoC.DigitsAfterComma(RibCrossAreaQuantity.IdValue);

        #endregion

        #region Для п.3

        public Visibility VolumeVisibility
        {
            get
            {
                // Visible only for AssemblyGallery (0) and StorageOfFuelsAndLubricants (4).
                if (CameraType != 0 && CameraType != 4)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public double? RibVolume
        {
            get
            {
                // Uses the same 0.01 tolerance as the area, applied to internal volume values.
                var value = ForAllComponents<double?>(camera => AirComponentProps.RibVolume(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);

                return IoC.UnitDisplayValue(RibVolumeQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                // Converted with the volume quantity before it is written to the components.
                double volume = IoC.UnitInternalValue(RibVolumeQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetRibVolume(camera, volume));
                RaisePropertyChanged(nameof(RibVolume));
            }
        }

        public string RibVolumeUnit => IoC.UnitStr(RibVolumeQuantity.IdValue);

        public int RibVolumeDigits => IoC.DigitsAfterComma(RibVolumeQuantity.IdValue);

        #endregion

        #region Для п.4

        public Visibility OperationsVisibility
        {
            get
            {
                // Visible only for AssemblyGallery (0) and ElectricMachinesCamera (1).
                if (CameraType != 0 && CameraType != 1)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public bool? HasElectricWelding
        {
            // Nullable bool compared with ==, so the test matches only identical flags, missing
            // values included.
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasWelding(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                // The cast is safe because null has already returned above.
                SaveAllComponents(camera => AirComponentProps.SetHasWelding(camera, (bool)value));
                RaisePropertyChanged(nameof(HasElectricWelding));
                // ElectricWeldingVisibility is derived from this flag, so it is re-notified along
                // with it.
                RaisePropertyChanged(nameof(ElectricWeldingVisibility));
            }
        }

        public Visibility ElectricWeldingVisibility
        {
            get
            {
                // Collapsed both when the flag is false and when the getter yields null.
                if (HasElectricWelding != true)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Count of electric welding posts, compared exactly as an integer.
        /// </summary>
        public int? ElectricWeldingPostCount
        {
            get => ForAllComponents<int?>(camera => AirComponentProps.WeldingPostCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetWeldingPostCount(camera, (int)value));
                RaisePropertyChanged(nameof(ElectricWeldingPostCount));
            }
        }

        /// <summary>
        /// Integer index of the electrode type in the fixed order 0 to 7; the setter below must use
        /// the same order.
        /// </summary>
        public int? ElectrodeType
        {
            get
            {
                var value = ForAllComponents<ElectrodeTypes?>(camera => AirComponentProps.ElectrodeType(camera), (v1,v2)=> v1 == v2);

                if (value == ElectrodeTypes.OMA2)
                    return 0;
                if (value == ElectrodeTypes.ANO1)
                    return 1;
                if (value == ElectrodeTypes.ANO3)
                    return 2;
                if (value == ElectrodeTypes.ANO4)
                    return 3;
                if (value == ElectrodeTypes.OZS3)
                    return 4;
                if (value == ElectrodeTypes.OZS6)
                    return 5;
                if (value == ElectrodeTypes.UONI1345)
                    return 6;
                if (value == ElectrodeTypes.ZM7)
                    return 7;
                // ElectrodeTypes.Other and any unlisted value read as -1.
                return -1;
            }
            set
            {
                // Unlike CameraType, -1 is not filtered out here. Writing -1, or any index other
                // than 0 to 7, stores ElectrodeTypes.Other.
                if (value == null)
                    return;

                var electrodeType = ElectrodeTypes.Other;
                if (value == 0)
                    electrodeType = ElectrodeTypes.OMA2;
                else if (value == 1)
                    electrodeType = ElectrodeTypes.ANO1;
                else if (value == 2)
                    electrodeType = ElectrodeTypes.ANO3;
                else if (value == 3)
                    electrodeType = ElectrodeTypes.ANO4;
                else if (value == 4)
                    electrodeType = ElectrodeTypes.OZS3;
                else if (value == 5)
                    electrodeType = ElectrodeTypes.OZS6;
                else if (value == 6)
                    electrodeType = ElectrodeTypes.UONI1345;
                else if (value == 7)
                    electrodeType = ElectrodeTypes.ZM7;

                SaveAllComponents(camera => AirComponentProps.SetElectrodeType(camera, electrodeType));
                RaisePropertyChanged(nameof(ElectrodeType));
            }
        }

        public double? ElectrodeConsumption
        {
            get
            {
                // Consumption values match within 0.1 in internal units, for example 1.25 and 1.3.
                var value = ForAllComponents<double?>(camera => AirComponentProps.ElectrodeConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return IoC.UnitDisplayValue(ElectrodeConsumptionQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                double consumption = IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetElectrodeConsumption(camera, consumption));
                RaisePropertyChanged(nameof(ElectrodeConsumption));
            }
        }

        public string ElectrodeConsumptionUnit => IoC.UnitStr(ElectrodeConsumptionQuantity.IdValue);

        public int ElectrodeConsumptionDigits => IoC.DigitsAfterComma(ElectrodeConsumptionQuantity.IdValue);

        /// <summary>
        /// The index here is the enum's own integer value; there is no lookup table as there is for
        /// CameraType.
        /// </summary>
        public int? GasWeldingType
        {
            get
            {
                // Each component's enum is cast to int before comparing, so ForAllComponents works
                // on int? values.
                return ForAllComponents<int?>(camera => (int)AirComponentProps.GasWeldingType(camera), (v1, v2) => v1 == v2);
            }
            set
            {
                if (value == null)
                    return;

                // The integer is cast straight to GasWeldingTypes with no range check, so the
                // view's indices must follow the enum's declared values.
                var weldingType = (GasWeldingTypes)value.Value;

                SaveAllComponents(camera => AirComponentProps.SetGasWeldingType(camera, weldingType));
                RaisePropertyChanged(nameof(GasWeldingType));
                // The acetylene and kerosene visibilities depend on this value, so both are
                // re-notified.
                RaisePropertyChanged(nameof(AcetyleneVisibility));
                RaisePropertyChanged(nameof(KeroseneVisibility));
            }
        }

        public double? AcetyleneConsumption
        {
            get
            {
                 // Same 0.1 matching tolerance as the other consumption values.
                 var value = ForAllComponents<double?>(camera => AirComponentProps.AcetyleneConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                return IoC.UnitDisplayValue(AcetyleneConsumptionQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                double consumption = IoC.UnitInternalValue(AcetyleneConsumptionQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetAcetyleneConsumption(camera, consumption));
                RaisePropertyChanged(nameof(AcetyleneConsumption));
            }
        }

        public string AcetyleneConsumptionUnit => IoC.UnitStr(AcetyleneConsumptionQuantity.IdValue);

        public int AcetyleneConsumptionDigits => IoC.DigitsAfterComma(AcetyleneConsumptionQuantity.IdValue);

        public double? KeroseneConsumption
        {
            get
            {
                var value = ForAllComponents<double?>(camera => AirComponentProps.KeroseneConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1);
                // Converted with the electrode-consumption quantity, so its display unit is the
                // one given by ElectrodeConsumptionUnit.
                return IoC.UnitDisplayValue(ElectrodeConsumptionQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                // Uses the same quantity as the getter, so display and internal values round-trip
                // consistently.
                double consumption = IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetKeroseneConsumption(camera, consumption));
                RaisePropertyChanged(nameof(KeroseneConsumption));
            }
        }

        public Visibility AcetyleneVisibility
        {
            get
            {
                // Shown only when the gas welding type's integer value is 0.
                if (GasWeldingType != 0)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public Visibility KeroseneVisibility
        {
            get
            {
                // Shown only when the gas welding type's integer value is 1.
                if (GasWeldingType != 1)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Count of gas welding posts, compared exactly and written to each component as an int.
        /// </summary>
        public int? GasWeldingPostCount
        {
            get => ForAllComponents<int?>(camera => AirComponentProps.GasWeldingPostCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetGasWeldingPostCount(camera, (int)value));
                RaisePropertyChanged(nameof(GasWeldingPostCount));
            }
        }

        public bool? HasGasWelding
        {
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasGasWelding(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetHasGasWelding(camera, (bool)value));
                RaisePropertyChanged(nameof(HasGasWelding));
                // GasWeldingVisibility reads HasGasWelding, so it needs its own notification.
                RaisePropertyChanged(nameof(GasWeldingVisibility));
            }
        }

        /// <summary>
        /// Collapsed unless every component reports gas welding as true through ForAllComponents.
        /// </summary>
        public Visibility GasWeldingVisibility
        {
            get
            {
                if (HasGasWelding != true)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Flag for blacksmith works; its setter also re-notifies BlacksmithWorksVisibility.
        /// </summary>
        public bool? HasBlacksmithWorks
        {
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasBlacksmithWorks(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetHasBlacksmithWorks(camera, (bool)value));
                RaisePropertyChanged(nameof(HasBlacksmithWorks));
                RaisePropertyChanged(nameof(BlacksmithWorksVisibility));
            }
        }

        /// <summary>
        /// Null and false both collapse the blacksmith group.
        /// </summary>
        public Visibility BlacksmithWorksVisibility
        {
            get
            {
                if (HasBlacksmithWorks != true)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Exhaust hood count, compared as an exact integer.
        /// </summary>
        public int? ExhaustHoodCount
        {
            get => ForAllComponents<int?>(camera => AirComponentProps.ExhaustHoodCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetExhaustHoodCount(camera, (int)value));
                RaisePropertyChanged(nameof(ExhaustHoodCount));
            }
        }

        /// <summary>
        /// Hood area is matched with the 0.01 tolerance used for rib cross-section area.
        /// </summary>
        public double? ExhaustHoodArea
        {
            get
            {
                var value = ForAllComponents<double?>(camera => AirComponentProps.ExhaustHoodArea(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01);
                // Converted with the rib cross-section area quantity, so it shares
                // RibCrossAreaUnit and RibCrossAreaDigits.
                return IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                double area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetExhaustHoodArea(camera, area));
                RaisePropertyChanged(nameof(ExhaustHoodArea));
            }
        }

        /// <summary>
        /// Flag for abrasive tools; its setter re-notifies AbrasiveToolsVisibility.
        /// </summary>
        public bool? HasAbrasiveTools
        {
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasAbrasiveTools(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetHasAbrasiveTools(camera, (bool)value));
                RaisePropertyChanged(nameof(HasAbrasiveTools));
                RaisePropertyChanged(nameof(AbrasiveToolsVisibility));
            }
        }

        public int? GrindingMachineCount
        {
            // Reads and writes MachineCount on the components under the name GrindingMachineCount.
            get => ForAllComponents<int?>(camera => AirComponentProps.MachineCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetMachineCount(camera, (int)value));
                RaisePropertyChanged(nameof(GrindingMachineCount));
            }
        }

        public double? AbrasiveWheelDiameter
        {
            get
            {
                // Diameters match within 1 internal unit. For example, 250.4 and 251.2 count as
                // equal, while 250 and 251 do not, because the difference must be strictly less
                // than 1.
                var value = ForAllComponents<double?>(camera => AirComponentProps.AbrasiveWheelD(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 1);
                return IoC.UnitDisplayValue(AbrasiveWheelDQuantity.IdValue, value);
            }
            set
            {
                if (value == null)
                    return;

                double diameter = IoC.UnitInternalValue(AbrasiveWheelDQuantity.IdValue, value).Value;

                SaveAllComponents(camera => AirComponentProps.SetAbrasiveWheelD(camera, diameter));
                RaisePropertyChanged(nameof(AbrasiveWheelDiameter));
            }
        }

        /// <summary>
        /// Label and decimal count for the abrasive wheel diameter, tied to the same quantity id as
        /// its conversion.
        /// </summary>
        public string WheelDiameterUnit => IoC.UnitStr(AbrasiveWheelDQuantity.IdValue);

        public int WheelDiameterDigits => IoC.DigitsAfterComma(AbrasiveWheelDQuantity.IdValue);

        /// <summary>
        /// Shown only when HasAbrasiveTools is true.
        /// </summary>
        public Visibility AbrasiveToolsVisibility
        {
            get
            {
                if (HasAbrasiveTools != true)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        #endregion

        #region Для п.5

        public Visibility AirwayTextVisibility
        {
            get
            {
                // Hidden only for AssemblyGallery (0); shown for every other index, including -1.
                if (CameraType == 0)
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        } 
        
        /// <summary>
        /// Number of people, read and written as an exact integer.
        /// </summary>
        public int? PeopleCount
        {
            get => ForAllComponents<int?>(camera => AirComponentProps.NumberOfPeople(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;

                SaveAllComponents(camera => AirComponentProps.SetNumberOfPeople(camera, (int)value));
                RaisePropertyChanged(nameof(PeopleCount));
            }
        }

        #endregion
    }
}

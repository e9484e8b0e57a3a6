/*
 * Presents a list of air components as one set of bindable settings for an editing form, so
 * several components can be edited at once. Every getter hands a per-camera reader from
 * AirComponentProps and an equality test to the base class's ForAllComponents. Every setter hands
 * a writer to SaveAllComponents, so the view model keeps no values of its own and always reads
 * back from the component list given to the constructor. Numeric quantities pass through IoC with
 * a quantity id on both read and write. Setters then raise change notifications for the edited
 * property and for any Visibility property derived from it. Enum choices are exposed as integer
 * indexes, with -1 meaning no match.
 */
using BRASAREX.AirRequirements;
using BRASAREX.WelmeRen.Common;
using BRASAREX.AirRequirements.Units.Dalnora.Gas_reservoirs;
using System;
using System.Collections.Generic;
using System.Windows;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Declares no fields, so each get goes back through the components and nothing cached can go
    /// stale after a save.
    /// </summary>
    sealed class DalnoraCameraPropsVM : AirComponentPropsVM
    {
        /// <summary>
        /// Hands the list to the base class, then writes GasWeldingTypes.Acetylene through
        /// SaveAllComponents. Each construction therefore stores Acetylene before the user has
        /// changed anything.
        /// </summary>
        public DalnoraCameraPropsVM(IList<IAirComponent> components) : base(components)
        {
            SaveAllComponents(camera => AirComponentProps.SetGasWeldingType(camera, GasWeldingTypes.Acetylene));
        }

        /// <summary>
        /// Index for a selector: 0 electric machines camera, 1 garage, 2 explosives depot, 3 fuels
        /// and lubricants. The getter returns -1 when ForAllComponents yields no value, and also
        /// for MachineShop or any other member the switch does not list.
        /// </summary>
        public int? CameraType
        {
            get
            {
                // The equality test is plain ==, so two cameras agree only when their types are
                // identical.
                var cameraTypeNullable = ForAllComponents<ServiceCameraTypes?>(camera => AirComponentProps.ServiceCameraType(camera), (v1, v2) => v1 == v2);
                if (cameraTypeNullable.HasValue)
                {
                    switch (cameraTypeNullable.Value)
                    {
                        case ServiceCameraTypes.ElectricMachinesCamera:
                            return 0;
                        case ServiceCameraTypes.Garage:
                            return 1;
                        case ServiceCameraTypes.ExplosivesDepot:
                            return 2;
                        case ServiceCameraTypes.StorageOfFuelsAndLubricants:
                            return 3;
                    }
                }
                return -1;
            }

            set
            {
                // Null and -1 both mean no selection. The cameras are left untouched and no
                // notification is raised.
                if (value is null || value == -1)
                    return;

                // MachineShop is the fallback for any index outside 0..3. For example, setting 5
                // stores MachineShop, and the getter then reports -1 for it.
                var cameraType = ServiceCameraTypes.MachineShop;
                switch (value)
                {
                    case 0:
                        cameraType = ServiceCameraTypes.ElectricMachinesCamera;
                        break;
                    case 1:
                        cameraType = ServiceCameraTypes.Garage;
                        break;
                    case 2:
                        cameraType = ServiceCameraTypes.ExplosivesDepot;
                        break;
                    case 3:
                        cameraType = ServiceCameraTypes.StorageOfFuelsAndLubricants;
                        break;
                }

                // The write comes before the notifications because the Visibility getters re-read
                // CameraType from the components. They see the new type only once it is saved.
                SaveAllComponents(camera => AirComponentProps.SetServiceCameraType(camera, cameraType));
                RaisePropertyChanged(nameof(CameraType));
                // These three Visibility properties are derived from the camera type, so they are
                // refreshed together with it.
                RaisePropertyChanged(nameof(VolumeVisibility));
                RaisePropertyChanged(nameof(OperationsVisibility));
                RaisePropertyChanged(nameof(AirwayTextVisibility));
            }
        }

        public double? RibCrossArea
        {
            // Tolerance is tested on stored values, before display conversion. Areas within 0.01
            // agree, e.g. 4.003 and 4.008, while 4.00 and 4.02 do not. The test is false when
            // either side is null, so two unset cameras do not count as agreeing.
            get => IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.RibCrossSectionArea(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01), true);
            set
            {
                if (value.HasValue == false)
                    return;

                // The setter converts back with the same quantity id the getter uses. The
                // conversion runs once before the write, and the lambda captures the converted
                // number for every camera.
                var area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetRibCrossSectionArea(camera, area));
                RaisePropertyChanged(nameof(RibCrossArea));
            }
        }

        /// <summary>
        /// The unit label and decimal digits come from the same quantity id as the conversion, so
        /// the displayed unit matches the converted number.
        /// </summary>
        public string RibCrossAreaUnit => IoC.UnitStr(RibCrossAreaQuantity.IdValue);

        public int RibCrossAreaDigits => IoC.DigitsAfterComma(RibCrossAreaQuantity.IdValue);

        /// <summary>
        /// Visible for garage, explosives depot or fuels storage. Each comparison calls the
        /// CameraType getter again, so the components may be read up to three times per evaluation.
        /// </summary>
        public Visibility VolumeVisibility => (CameraType == 1 || CameraType == 2 || CameraType == 3) ? Visibility.Visible : Visibility.Collapsed;

        public double? RibVolume
        {
            // Uses the same 0.01 tolerance and null rule as RibCrossArea, applied to the stored
            // volume.
            get => IoC.UnitDisplayValue(RibVolumeQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.RibVolume(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01), true);
            set
            {
                if (value.HasValue == false)
                    return;

                // The converted volume is computed once and captured by the write lambda.
                var volume = IoC.UnitInternalValue(RibVolumeQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetRibVolume(camera, volume));
                RaisePropertyChanged(nameof(RibVolume));
            }
        }

        public string RibVolumeUnit => IoC.UnitStr(RibVolumeQuantity.IdValue);

        public int RibVolumeDigits => IoC.DigitsAfterComma(RibVolumeQuantity.IdValue);

        /// <summary>
        /// Visible only for index 0. A mixed or unrecognised camera type reads as -1 and collapses
        /// it.
        /// </summary>
        public Visibility OperationsVisibility => CameraType == 0 ? Visibility.Visible : Visibility.Collapsed;


        public bool? HasElectricWelding
        {
            // Compared with ==, so one camera with true and another with false do not agree.
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasWelding(camera), (v1, v2) => v1 == v2);
            set
            {
                // A null value writes nothing and raises no notification.
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetHasWelding(camera, value.Value));
                RaisePropertyChanged(nameof(HasElectricWelding));
                // ElectricWeldingVisibility depends on this flag and must be refreshed after the
                // save.
                RaisePropertyChanged(nameof(ElectricWeldingVisibility));
            }
        }

        /// <summary>
        /// Only exactly true shows the section; null and false both collapse it.
        /// </summary>
        public Visibility ElectricWeldingVisibility => HasElectricWelding == true ? Visibility.Visible : Visibility.Collapsed;

        public int? ElectricWeldingPostCount
        {
            // Post counts agree only when exactly equal.
            get => ForAllComponents<int?>(camera => AirComponentProps.WeldingPostCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetWeldingPostCount(camera, value.Value));
                RaisePropertyChanged(nameof(ElectricWeldingPostCount));
            }
        }

        public int? ElectrodeType
        {
            get
            {
                // Indexes 0 to 7 follow the order of the cases below. Other, any unlisted member,
                // or no agreed value gives -1.
                var type = ForAllComponents<ElectrodeTypes?>(camera => AirComponentProps.ElectrodeType(camera, ElectrodeTypes.OMA2), (v1, v2) => v1 == v2);
                if (type != null)
                {
                    switch (type.Value)
                    {
                        case ElectrodeTypes.OMA2:
                            return 0;
                        case ElectrodeTypes.ANO1:
                            return 1;
                        case ElectrodeTypes.ANO3:
                            return 2;
                        case ElectrodeTypes.ANO4:
                            return 3;
                        case ElectrodeTypes.OZS3:
                            return 4;
                        case ElectrodeTypes.OZS6:
                            return 5;
                        case ElectrodeTypes.UONI1345:
                            return 6;
                        case ElectrodeTypes.ZM7:
                            return 7;
                    }
                }
                return -1;
            }
            set
            {
                // Only null is skipped here, not -1. Setting -1 or any index outside 0..7 stores
                // ElectrodeTypes.Other, which the getter then reports as -1.
                if (value == null)
                    return;

                var type = ElectrodeTypes.Other;
                switch (value.Value)
                {
                    case 0:
                        type = ElectrodeTypes.OMA2;
                        break;
                    case 1:
                        type = ElectrodeTypes.ANO1;
                        break;
                    case 2:
                        type = ElectrodeTypes.ANO3;
                        break;
                    case 3:
                        type = ElectrodeTypes.ANO4;
                        break;
                    case 4:
                        type = ElectrodeTypes.OZS3;
                        break;
                    case 5:
                        type = ElectrodeTypes.OZS6;
                        break;
                    case 6:
                        type = ElectrodeTypes.UONI1345;
                        break;
                    case 7:
                        type = ElectrodeTypes.ZM7;
                        break;
                }
                SaveAllComponents(camera => AirComponentProps.SetElectrodeType(camera, type));
                // No Visibility property depends on the electrode type, so only this property is
                // notified.
                RaisePropertyChanged(nameof(ElectrodeType));
            }
        }

        public double? ElectrodeConsumption
        {
            // Consumptions use a looser 0.1 tolerance: 1.25 and 1.30 agree, while 1.2 and 1.4 do
            // not.
            get => IoC.UnitDisplayValue(ElectrodeConsumptionQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.ElectrodeConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var consumption = IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetElectrodeConsumption(camera, consumption));
                RaisePropertyChanged(nameof(ElectrodeConsumption));
            }
        }

        public string ElectrodeConsumptionUnit => IoC.UnitStr(ElectrodeConsumptionQuantity.IdValue);

        public int ElectrodeConsumptionDigits => IoC.DigitsAfterComma(ElectrodeConsumptionQuantity.IdValue);

        public double? AcetyleneConsumption
        {
            // Follows the same conversion, 0.1 tolerance and null rule as ElectrodeConsumption,
            // but with AcetyleneConsumptionQuantity.
            get => IoC.UnitDisplayValue(AcetyleneConsumptionQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.AcetyleneConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var consumption = IoC.UnitInternalValue(AcetyleneConsumptionQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetAcetyleneConsumption(camera, consumption));
                RaisePropertyChanged(nameof(AcetyleneConsumption));
            }
        }

        public double? KeroseneCutterConsumption
        {
            // Conversion, unit label and digits for the kerosene cutter all use
            // KeroseneConsumptionQuantity.
            get => IoC.UnitDisplayValue(KeroseneConsumptionQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.KeroseneCutterConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var consumption = IoC.UnitInternalValue(KeroseneConsumptionQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetKeroseneCutterConsumption(camera, consumption));
                RaisePropertyChanged(nameof(KeroseneCutterConsumption));
            }
        }

        public string KeroseneCutterConsumptionUnit => IoC.UnitStr(KeroseneConsumptionQuantity.IdValue);

        public int KeroseneCutterConsumptionDigits => IoC.DigitsAfterComma(KeroseneConsumptionQuantity.IdValue);

        public string AcetyleneConsumptionUnit => IoC.UnitStr(AcetyleneConsumptionQuantity.IdValue);

        public int AcetyleneConsumptionDigits => IoC.DigitsAfterComma(AcetyleneConsumptionQuantity.IdValue);

        public double? KeroseneConsumption
        {
            // This is a separate stored value from KeroseneCutterConsumption. Its getter and
            // setter convert with the same quantity id as each other.
            get => IoC.UnitDisplayValue(ElectrodeConsumptionQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.KeroseneConsumption(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.1), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var consumption = IoC.UnitInternalValue(ElectrodeConsumptionQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetKeroseneConsumption(camera, consumption));
                RaisePropertyChanged(nameof(KeroseneConsumption));
            }
        }

        public int? KeroseneCutterPostCount
        {
            // Kerosene cutter post counts agree only when exactly equal, like the other integer
            // counts.
            get => ForAllComponents<int?>(camera => AirComponentProps.KeroseneCutterPostCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetKeroseneCutterPostCount(camera, value.Value));
                RaisePropertyChanged(nameof(KeroseneCutterPostCount));
            }
        }

        public int? GasWeldingPostCount
        {
            // Gas welding post counts are compared with == and written unchanged, with no unit
            // conversion.
            get => ForAllComponents<int?>(camera => AirComponentProps.GasWeldingPostCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetGasWeldingPostCount(camera, value.Value));
                RaisePropertyChanged(nameof(GasWeldingPostCount));
            }
        }

        public bool? HasGasWelding
        {
            // Compared with ==; a mix of true and false does not agree.
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasGasWelding(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetHasGasWelding(camera, value.Value));
                RaisePropertyChanged(nameof(HasGasWelding));
                // GasWeldingVisibility depends on this flag and is refreshed after the save.
                RaisePropertyChanged(nameof(GasWeldingVisibility));
            }
        }

        /// <summary>
        /// Shows the gas welding section only when HasGasWelding is exactly true.
        /// </summary>
        public Visibility GasWeldingVisibility => HasGasWelding == true ? Visibility.Visible : Visibility.Collapsed;
        

        public bool? HasBlacksmithWorks
        {
            // Blacksmith works flag, compared with == across cameras.
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasBlacksmithWorks(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetHasBlacksmithWorks(camera, value.Value));
                RaisePropertyChanged(nameof(HasBlacksmithWorks));
                // BlacksmithWorksVisibility depends on this flag and is refreshed after the save.
                RaisePropertyChanged(nameof(BlacksmithWorksVisibility));
            }
        }

        public Visibility BlacksmithWorksVisibility => HasBlacksmithWorks == true ? Visibility.Visible : Visibility.Collapsed;

        public int? ExhaustHoodCount
        {
            // Hood counts are integers compared exactly, with no unit conversion.
            get => ForAllComponents<int?>(camera => AirComponentProps.ExhaustHoodCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetExhaustHoodCount(camera, value.Value));
                RaisePropertyChanged(nameof(ExhaustHoodCount));
            }
        }

        public double? ExhaustHoodArea
        {
            // Converts with RibCrossAreaQuantity, the same quantity as RibCrossArea, and uses the
            // same 0.01 tolerance.
            get => IoC.UnitDisplayValue(RibCrossAreaQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.ExhaustHoodArea(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 0.01), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var area = IoC.UnitInternalValue(RibCrossAreaQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetExhaustHoodArea(camera, area));
                RaisePropertyChanged(nameof(ExhaustHoodArea));
            }
        }

        public bool? HasAbrasiveTools
        {
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasAbrasiveTools(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetHasAbrasiveTools(camera, value.Value));
                RaisePropertyChanged(nameof(HasAbrasiveTools));
                // AbrasiveToolsVisibility depends on this flag and is refreshed after the save.
                RaisePropertyChanged(nameof(AbrasiveToolsVisibility));
            }
        }

        public bool? HasKeroseneCutter
        {
            get => ForAllComponents<bool?>(camera => AirComponentProps.HasKeroseneCutter(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetHasKeroseneCutter(camera, value.Value));
                RaisePropertyChanged(nameof(HasKeroseneCutter));
                // The derived property is named HasKeroseneCutterVisibility, and the notification
                // must use that exact name.
                RaisePropertyChanged(nameof(HasKeroseneCutterVisibility));
            }
        }

        public int? GrindingMachineCount
        {
            // Exposed as GrindingMachineCount but stored through MachineCount and SetMachineCount
            // on AirComponentProps.
            get => ForAllComponents<int?>(camera => AirComponentProps.MachineCount(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetMachineCount(camera, value.Value));
                RaisePropertyChanged(nameof(GrindingMachineCount));
            }
        }

        public double? AbrasiveWheelDiameter
        {
            // Diameters agree within 1 stored unit, e.g. 250.4 and 250.9, but not 250 and 252.
            get => IoC.UnitDisplayValue(AbrasiveWheelDQuantity.IdValue, ForAllComponents<double?>(camera => AirComponentProps.AbrasiveWheelD(camera), (v1, v2) => v1.HasValue && v2.HasValue && Math.Abs(v1.Value - v2.Value) < 1), true);
            set
            {
                if (value.HasValue == false)
                    return;

                var diameter = IoC.UnitInternalValue(AbrasiveWheelDQuantity.IdValue, value, true).Value;
                SaveAllComponents(camera => AirComponentProps.SetAbrasiveWheelD(camera, diameter));
                RaisePropertyChanged(nameof(AbrasiveWheelDiameter));
            }
        }

        public string WheelDiameterUnit => IoC.UnitStr(AbrasiveWheelDQuantity.IdValue);

        public int WheelDiameterDigits => IoC.DigitsAfterComma(AbrasiveWheelDQuantity.IdValue);

        /// <summary>
        /// Visible only when HasAbrasiveTools is exactly true.
        /// </summary>
        public Visibility AbrasiveToolsVisibility => HasAbrasiveTools == true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Visible only when HasKeroseneCutter is exactly true.
        /// </summary>
        public Visibility HasKeroseneCutterVisibility => HasKeroseneCutter == true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Always Visible whatever the camera type, even though the CameraType setter raises a
        /// notification for it.
        /// </summary>
        public Visibility AirwayTextVisibility => Visibility.Visible;

        public int? PeopleCount
        {
            // People counts agree only when exactly equal. A null value from the form is ignored
            // by the setter.
            get => ForAllComponents<int?>(camera => AirComponentProps.NumberOfPeople(camera), (v1, v2) => v1 == v2);
            set
            {
                if (value == null)
                    return;
                SaveAllComponents(camera => AirComponentProps.SetNumberOfPeople(camera, value.Value));
                RaisePropertyChanged(nameof(PeopleCount));
            }
        }
    }
}

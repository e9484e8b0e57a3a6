/*
 * Keeps the settings of an air component as text in its CustomFields and turns them back into
 * typed values for the ventilation calculations. Numbers go through the invariant culture, enums
 * through their integer value, and flags through the text "True" or "False". The Dalnora rib, ore,
 * layer, debit and volume-weight choices are kept as their short class names, and lists as
 * '#'-separated records of ';'-separated fields. A list is changed by reading it whole, editing
 * that copy and writing all of it back, so the stored string is the only shared state. Stored
 * Guids are resolved through the services' Default instances on each read, and the fan pressure
 * readers combine template, curve, speed, count and installation into one layered FanPressure.
 */
using BRASAREX.AirflowProperties;
using BRASAREX.AirRequirements;
using BRASAREX.AirRequirements.VolumeWeight;
using BRASAREX.WelmeRen.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace BRASAREX.AirRequirements
{
    /// <summary>
    /// Extension methods that keep each setting of an air component as invariant-culture text in
    /// its CustomFields dictionary, keyed by the constants below. Readers return a fixed default
    /// when the field is null or empty. Setters mostly ignore out-of-range input instead of
    /// throwing, so the stored value stays unchanged.
    /// </summary>
    internal static class AirComponentProps
    {
        #region Fields

        /// <summary>
        /// Key under which Consumption and SetConsumption keep their Id;value pairs. CustomFields
        /// holds the key text, not the constant name. If the text of any key below is edited,
        /// values saved under the old text can no longer be reached, and the matching reader
        /// quietly falls back to its default.
        /// </summary>
        public const string AirConsumptionField = "AirConsumption";
        /// <summary>
        /// Stored under the text "CrossArea". RibCrossSectionArea looks at this key first. It
        /// derives the area from the rib geometry only while this key holds null or empty text.
        /// </summary>
        public const string RibCrossAreaField = "CrossArea";
        /// <summary>
        /// Several rib keys drop the Rib prefix in their text: "Volume", "Length", "Perimeter", and
        /// further down "Width" and "Alpha". Searching saved data by constant name finds nothing,
        /// so search by the key text.
        /// </summary>
        public const string RibVolumeField = "Volume";
        public const string RibLengthField = "Length";
        /// <summary>
        /// A different key from RibPerimeterDalnoraField. SetRibPerimeterDalnora does not change
        /// what RibPerimeter returns, and SetRibPerimeter does not change GetRibPerimeterDalnora.
        /// </summary>
        public const string RibPerimeterField = "Perimeter";

        /// <summary>
        /// Holds digit text written by SetRibType. RibType compares it with "0", "1" and "2" in a
        /// switch, so any other text keeps the Stope default without raising an error.
        /// </summary>
        public const string RibTypeField = "RibType";
        public const string BlindHeadingField = "BlindHeading";
        /// <summary>
        /// EngineType recognises only the texts "0" and "1" under this key. Any other stored
        /// integer reads back as Diesel, not as the enum member it was written from.
        /// </summary>
        public const string EngineTypeField = "EngineType";
        /// <summary>
        /// EnginePower lets each caller pick the fallback, so two callers can get different values
        /// for the same unset field. Once SetEnginePower stores a number, both get that number.
        /// </summary>
        public const string EnginePowerField = "EnginePower";
        public const string EngineEfficiencyField = "EngineEfficiency";
        /// <summary>
        /// NumberOfPeople returns 0 while this key is unset. Its setter stores 0 and above, so an
        /// unset field and a stored 0 look the same to callers.
        /// </summary>
        public const string NumberOfPeopleField = "NumberOfPeople";

        /// <summary>
        /// InitialGasC returns 0 while this key is unset. SetInitialGasC only ever stores values
        /// from 0 to 100 inclusive.
        /// </summary>
        public const string InitialGasCField = "InitialGasC";
        public const string GasEmissionField = "GasEmission";
        /// <summary>
        /// StopeVentMethod switches on the raw text for "0", "1" and "2". SetStopeVentMethod writes
        /// the enum's integer with the invariant culture, which is the digit form that switch
        /// compares against.
        /// </summary>
        public const string StopeVentMethodField = "StopeVentMethod";
        public const string ExplosiveFumesField = "ExplosiveFumes";
        public const string ExplosiveMassField = "ExplosiveMass";
        /// <summary>
        /// A key separate from ExplosiveMassField, with the same 2.0 fallback in its reader. A mass
        /// stored through SetExplosiveMass does not reach ExplosiveMassForGalravexMethod.
        /// </summary>
        public const string ExplosiveMassGalravexField = "ExplosiveMassGalravex";
        public const string TimeGalravexField = "TimeGalravex";
        /// <summary>
        /// VentPeriod falls back to 30.0 here. SetVentPeriod stores only positive periods.
        /// </summary>
        public const string VentPeriodField = "VentPeriod";
        /// <summary>
        /// Holds the integer of a MiningMethods member. MiningMethod casts it without checking that
        /// a member exists.
        /// </summary>
        public const string MiningMethodField = "MiningMethod";
        public const string DeepHolesField = "DeepHoles";
        /// <summary>
        /// TotalVolume lets the caller choose the fallback, 10000 if none is given. A stored
        /// positive volume overrides every caller's fallback.
        /// </summary>
        public const string TotalVolumeField = "TotalVolume";
        public const string SeveralLevelsField = "SeveralLevels";
        public const string ContactSurfacesField = "ContactSurfaces";

        /// <summary>
        /// MineSectionQ falls back to 100.0 here. SetMineSectionQ stores only positive values.
        /// </summary>
        public const string MineSectionQField = "MineSectionQ";

        /// <summary>
        /// SealDefinitionType and SealType read their keys with a switch on "0" and "1". An unset
        /// field falls through that switch and keeps the first member as its default.
        /// </summary>
        public const string SealDefinitionTypeField = "SealDefinitionType";
        public const string SealQField = "SealQ";
        public const string SealDeltaPField = "SealDeltaP";
        /// <summary>
        /// Holds every seal wall of the component in one string. SealWalls parses it, and the
        /// private SetSealWalls rewrites all of it after each add, update or remove.
        /// </summary>
        public const string SealWallsField = "SealWalls";
        public const string SealTypeField = "SealType";

        /// <summary>
        /// The duct keys shorten Length to "L" and Diameter to "D" in their text, for example
        /// "ForceFanDuctL". Each force key has an exhaust twin whose text starts with "Exhaust"
        /// instead of "Force".
        /// </summary>
        public const string ForceFanDuctLengthField = "ForceFanDuctL";
        public const string ExhaustFanDuctLengthField = "ExhaustFanDuctL";
        public const string ForceFanDuctSectionLengthField = "ForceFanDuctSectionL";
        public const string ExhaustFanDuctSectionLengthField = "ExhaustFanDuctSectionL";
        public const string ForceFanDuctDiameterField = "ForceFanDuctD";
        /// <summary>
        /// The only key constant here without the Field suffix; its text equals its name.
        /// SetCrossAreaType and GetCrossAreaType format and parse it without a culture argument,
        /// unlike most keys in this class.
        /// </summary>
        public const string CrossAreaTypeRib = "CrossAreaTypeRib";
        public const string ExhaustFanDuctDiameterField = "ExhaustFanDuctD";
        /// <summary>
        /// The turn, tap and tee counts below all read 0 while unset. Their setters accept 0 and
        /// reject negatives, so a count can always be set back to none.
        /// </summary>
        public const string ForceFanDuct90TurnsField = "ForceFanDuct90Turns";
        public const string ExhaustFanDuct90TurnsField = "ExhaustFanDuct90Turns";
        public const string ForceFanDuct60TurnsField = "ForceFanDuct60Turns";
        public const string ExhaustFanDuct60TurnsField = "ExhaustFanDuct60Turns";
        public const string ForceFanDuct45TurnsField = "ForceFanDuct45Turns";
        public const string ExhaustFanDuct45TurnsField = "ExhaustFanDuct45Turns";
        public const string ForceFanDuct30TurnsField = "ForceFanDuct30Turns";
        public const string ExhaustFanDuct30TurnsField = "ExhaustFanDuct30Turns";
        public const string ForceFanDuct45TapsField = "ForceFanDuct45Taps";
        public const string ExhaustFanDuct45TapsField = "ExhaustFanDuct45Taps";
        public const string ForceFanDuct60TeesField = "ForceFanDuct60Tees";
        public const string ExhaustFanDuct60TeesField = "ExhaustFanDuct60Tees";

        public const string ForceFanDuctTypeField = "ForceFanDuctType";
        public const string ExhaustFanDuctTypeField = "ExhaustFanDuctType";
        public const string ForceFanDuctDeteriorationField = "ForceFanDuctDeterioration";
        public const string ExhaustFanDuctDeteriorationField = "ExhaustFanDuctDeterioration";

        /// <summary>
        /// Template keys hold Guid text. The curve keys hold a curve Guid that is resolved inside
        /// the selected template. SetForceFanTemplateId and SetExhaustFanTemplateId do not touch
        /// the curve keys, so an old curve id outlives a template change.
        /// </summary>
        public const string ForceFanTemplateField = "ForceFanTemplate";
        public const string ExhaustFanTemplateField = "ExhaustFanTemplate";
        public const string ForceFanCurveField = "ForceFanCurve";
        public const string ExhaustFanCurveField = "ExhaustFanCurve";
        /// <summary>
        /// Speeds are whole numbers: the setters take an int and the readers use int.Parse. A speed
        /// with a fraction cannot be stored, and stored text such as "1450.5" throws on read.
        /// </summary>
        public const string ForceFanSpeedField = "ForceFanSpeed";
        public const string ExhaustFanSpeedField = "ExhaustFanSpeed";
        /// <summary>
        /// Both fan counts read 1 while unset. Their setters store only 1 or more, so a count
        /// written through this class is never zero.
        /// </summary>
        public const string ForceFanCountField = "ForceFanCount";
        public const string ExhaustFanCountField = "ExhaustFanCount";
        /// <summary>
        /// Holds the integer of a FanInstallations member. The pressure builders wrap the fan only
        /// for Parallel and Sequential.
        /// </summary>
        public const string ForceFanInstallationField = "ForceFanInstallation";
        public const string ExhaustFanInstallationField = "ExhaustFanInstallation";

        /// <summary>
        /// Both leakage factors read 1 while unset. Their setters reject anything below 1.
        /// </summary>
        public const string ForceFanDuctLeakageKField = "ForceFanDuctLeakageK";
        public const string ExhaustFanDuctLeakageKField = "ExhaustFanDuctLeakageK";

        /// <summary>
        /// The duty and required flow and pressure keys all read 0 while unset. Their setters
        /// accept 0 and ignore negatives, so a stored 0 cannot be told apart from never set.
        /// </summary>
        public const string ForceFanDutyQField = "ForceFanDutyQ";
        public const string ExhaustFanDutyQField = "ExhaustFanDutyQ";
        public const string ForceFanRequiredQField = "ForceFanRequiredQ";
        public const string ExhaustFanRequiredQField = "ExhaustFanRequiredQ";
        public const string ForceFanDutyPField = "ForceFanDutyP";
        public const string ExhaustFanDutyPField = "ExhaustFanDutyP";
        public const string ForceFanRequiredPField = "ForceFanRequiredP";
        public const string ExhaustFanRequiredPField = "ExhaustFanRequiredP";

        /// <summary>
        /// DutyCycle falls back to 1500.0. SetDutyCycle stores only positive values.
        /// </summary>
        public const string DutyCycleField = "DutyCycle";
        public const string WaterContentField = "WaterContent";
        /// <summary>
        /// RigCount falls back to 1. SetRigCount ignores counts below 1.
        /// </summary>
        public const string RigCountField = "RigCount";
        public const string DrillingDirectionField = "DrillingDirection";
        public const string LoadingPerformanceField = "LoadingPerformance";
        public const string OreGrainField = "OreGrain";
        public const string BlastingTypeField = "BlastingType";
        /// <summary>
        /// GetDuctLag falls back to 0. SetDuctLag stores any value, negative ones included.
        /// </summary>
        public const string DuctLagField = "DuctLag";
        public const string ForceFanStopeFaceToDuctLField = "ForceFanStopeFaceToDuctL";
        public const string ExhaustFanStopeFaceToDuctLField = "ExhaustFanStopeFaceToDuctL";
        /// <summary>
        /// Holds a DuctLocations integer. DuctLocation falls back to Center while unset.
        /// </summary>
        public const string DuctLocationField = "DuctLocation";
        public const string RockDensityField = "RockDensity";
        public const string StopeFaceMovementField = "StopeFaceMovement";
        public const string RaiseConstructionField = "RaiseConstruction";
        public const string RaiseVentMethodField = "RaiseVentMethod";
        /// <summary>
        /// The key text is "Height", separate from RibHeightField's "RibHeight". Height falls back
        /// to 40 and RibHeight to 4.0, so the two readers disagree while both fields are unset.
        /// </summary>
        public const string HeightField = "Height";

        /// <summary>
        /// Both duct model keys hold a DuctModels integer and fall back to Standard.
        /// </summary>
        public const string ForceFanDuctModelField = "ForceFanDuctModel";
        public const string ExhaustFanDuctModelField = "ExhaustFanDuctModel";

        /// <summary>
        /// LocalPeriod falls back to 480. SetLocalPeriod stores only positive periods.
        /// </summary>
        public const string LocalPeriodField = "LocalPeriod";

        public const string DefinitionTypeField = "DefinitionType";
        public const string COConcentrarionField = "COConcentration";
        public const string InitialCOConcentrationField = "InitialCOConcentration";
        /// <summary>
        /// Both camera dimensions fall back to 5. Their setters accept 0 and ignore negatives.
        /// </summary>
        public const string CameraWidthField = "CameraWidth";
        public const string CameraHeightField = "CameraHeight";
        public const string LengthFromPipelineToPlaceOfLoadingField = "LengthFromPipelineToPlaceOfLoading";

        /// <summary>
        /// NOxConcentration falls back to 0.08 and InitialNOxConcentration to 0. Both setters keep
        /// stored values within 0 to 100.
        /// </summary>
        public const string NOxConcentrationField = "NOxConcentration";
        public const string InitialNOxConcentrationField = "InitialNOxConcentration";
        /// <summary>
        /// Written with bool.ToString(), read with an exact "True" comparison.
        /// </summary>
        public const string HasScrubberField = "HasScrubber";

        /// <summary>
        /// VolumeOfCylinders, RotationSpeed, MixingChamberArea and ExhaustPipeArea each have an
        /// inline fallback in their reader. Their setters reject zero and negatives.
        /// </summary>
        public const string VolumeOfCylindersField = "VolumeOfCylinders";
        public const string RotationSpeedField = "RotationSpeed";
        public const string MixingChamberAreaField = "MixingChamberArea";
        public const string ExhaustPipeAreaField = "ExhaustPipeArea";

        /// <summary>
        /// FuelConsumption falls back to 0.2. Its setter rejects zero as well as negatives.
        /// </summary>
        public const string FuelConsumptionField = "FuelConsumption";

        /// <summary>
        /// Three similar Dalnora CH4 keys hold different kinds of value. RepulsedVolume and
        /// VolumeWeight hold numbers, while CH4VolumeWeightDalnora holds the short class name of a
        /// CH4VolumeWeight.
        /// </summary>
        public const string RepulsedVolumeCH4DalnoraField = "RepulsedVolumeCH4Dalnora";
        public const string VolumeWeightCH4DalnoraField = "VolumeWeightCH4Dalnora";
        public const string CH4VolumeWeightDalnoraField = "CH4VolumeWeightDalnora";

        /// <summary>
        /// The two specific emission keys fall back to 14.26e-3 for CO and 6.556e-3 for NOx. Their
        /// setters accept 0 and ignore negatives.
        /// </summary>
        public const string COSpecificEmissionField = "COSpecificEmission";
        public const string NOxSpecificEmissionField = "NOxSpecificEmission";
        /// <summary>
        /// Leakage falls back to 1. SetLeakage never stores a value below 1.
        /// </summary>
        public const string LeakageField = "Leakage";
        /// <summary>
        /// The key text is "Alpha", not "RibAlpha". RibAlpha falls back to a fixed coefficient
        /// while it is unset.
        /// </summary>
        public const string RibAlphaField = "Alpha";


        /// <summary>
        /// Holds a FlowTypes integer. FlowType falls back to Restricted.
        /// </summary>
        public const string FlowTypeField = "FlowType";
        public const string CameraTypeField = "CameraType";
        public const string MineTypeField = "MineType";
        public const string FreeFlowTypeField = "FreeFlowType";
        public const string OreDailyProductionField = "OreDailyProduction";
        /// <summary>
        /// The CH4 debit and layer keys hold short class names, matched by GetCh4DebitDalnora and
        /// GetCh4LayerDalnora against fixed lists.
        /// </summary>
        public const string CH4DebitDalnoraField = "CH4DebitDalnora";
        public const string CH4LayerDalnoraField = "CH4LayerDalnora";

        /// <summary>
        /// Both gas content keys hold plain numbers, with fallbacks of 0.05 for CH4 and 0.002 for
        /// H2S.
        /// </summary>
        public const string GasContentCH4DalnoraField = "GasContentCH4Dalnora";
        public const string GasContentH2SDalnoraField = "GasContentH2SDalnora";


        /// <summary>
        /// Both performance keys fall back to 8 but are independent. SetPerformanceDalnora writes
        /// only the CH4 one.
        /// </summary>
        public const string PerformanceH2SDalnoraField = "PerformanceH2SDalnora";
        public const string PerformanceCH4DalnoraField = "PerformanceCH4Dalnora";
        public const string OreDischargePeriodField = "OreDischargePeriod";
        public const string OreVolumeWeightField = "OreVolumeWeight";
        public const string BlastingMethodField = "BlastingMethod";
        /// <summary>
        /// InitialO2C falls back to 21. Its setter accepts 0 and has no upper bound.
        /// </summary>
        public const string InitialO2CField = "InitialO2C";
        public const string ServiceCameraTypeField = "ServiceCameraType";
        /// <summary>
        /// Holds the battery list as '#'-separated records. It is unrelated to BatteryCountField,
        /// which holds one integer.
        /// </summary>
        public const string BatteriesField = "Batteries";
        public const string AirTemperatureField = "AirTemperature";
        public const string GasReservoirsCH4DalnoraField = "GasReservoirsCH4Dalnora";
        /// <summary>
        /// The key text "CoefficientIrregularity" carries no CH4 or Dalnora marker, although its
        /// accessors do.
        /// </summary>
        public const string CoefficientIrregularityField = "CoefficientIrregularity";
        /// <summary>
        /// AirTemperatureIsUserDefined falls back to true, unlike most flags in this class.
        /// </summary>
        public const string AirTemperatureIsUserDefinedField = "AirTemperatureIsUserDefined";
        /// <summary>
        /// Holds the electric machine list. It is changed only through AddElectricMachine,
        /// UpdateElectricMachine and RemoveElectricMachine.
        /// </summary>
        public const string ElectricMachinesField = "ElectricMachines";
        public const string DescriptionField = "Description";
        /// <summary>
        /// The key text is "Width". RibWidth falls back to 4.05 while it is unset.
        /// </summary>
        public const string RibWidthField = "Width";
        public const string RibHeightField = "RibHeight";
        public const string BevelLengthField = "BevelLength";
        /// <summary>
        /// HasEngine, HasWelding and HasGasWelding fall back to false. They read true only from the
        /// exact text "True".
        /// </summary>
        public const string HasEngineField = "HasEngine";
        public const string HasWeldingField = "HasWelding";
        public const string HasGasWeldingField = "HasGasWelding";
        /// <summary>
        /// ElectrodeConsumption falls back to 1. Its setter accepts 0.
        /// </summary>
        public const string ElectrodeConsumptionField = "ElectrodeConsumption";
        public const string ElectrodeTypeField = "ElectrodeType";
        public const string HasBatteryChargingField = "HasBatteryCharging";
        /// <summary>
        /// A single component-level count, separate from the BatteryCount carried by each record in
        /// the Batteries list. Setting one never updates the other.
        /// </summary>
        public const string BatteryCountField = "BatteryCount";
        /// <summary>
        /// The relative CH4 content and the flag in HasRelativeCH4ContentField are separate keys,
        /// so storing a content does not switch the flag on.
        /// </summary>
        public const string RelativeCH4ContentField = "RelativeCH4Content";
        public const string CH4ContentField = "CH4Content";
        public const string CH4ContentVariationKField = "CH4ContentVariationK";
        public const string HasRelativeCH4ContentField = "HasRelativeCH4Content";
        /// <summary>
        /// Miner type, height, width and speed fall back to Flank, 2, 0.8 and 2.5.
        /// </summary>
        public const string MinerTypeField = "MinerType";
        public const string MinerHeightField = "MinerHeight";
        public const string MinerWidthField = "MinerWidth";
        public const string MinerSpeedField = "MinerSpeed";
        public const string OreBreakingMethodField = "OreBreakingMethod";
        public const string MaxDustContentField = "MaxDustContent";
        public const string CutterTypeField = "CutterType";
        public const string DustCollectorCountField = "DustCollectorCount";
        public const string DepthField = "Depth";
        /// <summary>
        /// Each of these four keys holds Guid text in the hyphenated form written by
        /// Guid.ToString(). The matching object readers resolve it through a service's Default
        /// instance on every call.
        /// </summary>
        public const string MinerModelIdField = "MinerModelId";
        public const string LayerIdField = "LayerId";
        public const string SupportTypeIdField = "SupportTypeId";
        public const string ConveyorTypeIdField = "ConveyorTypeId";
        public const string OreBreakingField = "OreBreaking";
        /// <summary>
        /// The three post counts fall back to 1. Their setters store only 1 or more.
        /// </summary>
        public const string WeldingPostCountField = "WeldingPostCount";
        public const string GasWeldingPostCountField = "GasWeldingPostCount";
        public const string KeroseneCutterPostCountField = "KeroseneCutterPostCount";
        public const string GasWeldingTypeField = "GasWeldingType";
        /// <summary>
        /// The three consumption keys fall back to 5. Their setters accept 0 and ignore negatives.
        /// </summary>
        public const string AcetyleneConsumptionField = "AcetyleneConsumption";
        public const string KeroseneConsumptionField = "KeroseneConsumption";

        public const string KeroseneCutterConsumptionField = "KeroseneCutterConsumption";
        /// <summary>
        /// MachineCount falls back to 1, but SetMachineCount accepts 0, so callers can read 0.
        /// </summary>
        public const string MachineCountField = "MachineCount";
        public const string AbrasiveWheelDField = "AbrasiveWheelD";

        public const string HasAbrasiveToolsField = "HasAbrasiveTools";

        public const string HasKeroseneCutterField = "HasKeroseneCutter";

        /// <summary>
        /// ExhaustHoodArea falls back to 2 and ExhaustHoodCount to 1. Both setters reject zero.
        /// </summary>
        public const string ExhaustHoodAreaField = "ExhaustHoodArea";
        public const string ExhaustHoodCountField = "ExhaustHoodCount";
        public const string HasBlacksmithWorksField = "HasBlacksmithWorks";
        /// <summary>
        /// Both stretching keys hold a Stretchings integer and fall back to Strong.
        /// </summary>
        public const string ForceFanDuctStretchingField = "ForceFanDuctStretching";
        public const string ExhaustFanDuctStretchingField = "ExhaustFanDuctStretching";
        public const string ForceFanDuctHasHoleField = "ForceFanDuctHasHole";
        public const string ExhaustFanDuctHasHoleField = "ExhaustFanDuctHasHole";
        /// <summary>
        /// Both hole diameters fall back to 0.4 and both hole lengths to 30. Their setters store
        /// only positive values.
        /// </summary>
        public const string ForceFanHoleDiameterField = "ForceFanHoleDiameter";
        public const string ExhaustFanHoleDiameterField = "ExhaustFanHoleDiameter";
        public const string ForceFanHoleLengthField = "ForceFanHoleLength";
        public const string ExhaustFanHoleLengthField = "ExhaustFanHoleLength";
        /// <summary>
        /// Falls back to true. A fan counts as ducted until the text "False" is stored.
        /// </summary>
        public const string ForceFanHasDuctField = "ForceFanHasDuct";
        /// <summary>
        /// DuctResistanceSetManually and DuctResistance are independent keys. Storing a resistance
        /// does not set the flag.
        /// </summary>
        public const string DuctResistanceSetManuallyField = "DuctResistanceSetManually";
        public const string DuctResistanceField = "DuctResistance";
        public const string ExhaustFanHasDuctField = "ExhaustFanHasDuct";

        /// <summary>
        /// Holds a ConsumerLocations integer. ConsumerLocation falls back to CurrentSection.
        /// </summary>
        public const string ConsumerLocationField = "ConsumerLocation";

        /// <summary>
        /// EngineCount and DepartureCount fall back to 1, and their setters ignore counts below 1.
        /// </summary>
        public const string EngineCountField = "EngineCount";

        public const string DepartureCountField = "DepartureCount";

        /// <summary>
        /// ShiftDuration falls back to 28800. Its setter ignores zero and negatives.
        /// </summary>
        public const string ShiftDurationField = "ShiftDuration";

        /// <summary>
        /// The BlastingDalnora keys hold plain numbers, except the rib type and ore type keys,
        /// which hold short class names.
        /// </summary>
        public const string LengthBlastingDalnoraField = "LengthBlastingDalnora";

        public const string SectionBlastingDalnoraField = "SectionBlastingDalnora";

        public const string RibTypeBlastingDalnoraField = "RibTypeBlastingDalnora";

        public const string PowerOutputBlastingDalnoraField = "PowerOutputBlastingDalnora";

        public const string OreTypeBlastingDalnoraField = "OreTypeBlastingDalnora";

        public const string MassBlastingDalnoraField = "MassBlastingDalnora";

        public const string RibPerimeterDalnoraField = "RibPerimeterDalnora";
        #endregion // Fields

        /// <summary>
        /// The default of 12 applies only while the field is unset or empty.
        /// </summary>
        public static double GetRibPerimeterDalnora(this IAirComponent component)
        {
            // The check runs before CustomFields is touched, so a null component fails with an
            // ArgumentNullException naming "component" instead of a NullReferenceException from
            // the indexer.
            if (component == null)
                throw new ArgumentNullException("component");

            double value = 12;
            // The result is only tested for null or empty text. A field holding only spaces counts
            // as set and goes to double.Parse, which throws FormatException.
            string str = component.CustomFields[RibPerimeterDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                // Invariant parsing matches the invariant format used by the setter. Text written
                // with a comma decimal, such as "12,5", would not throw: the invariant culture
                // reads the comma as a thousands separator, so the result is 125.
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Stored without a range check, unlike SetRibPerimeter, which rejects non-positive values.
        /// </summary>
        public static void SetRibPerimeterDalnora(this IAirComponent component, double perimeter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The next GetRibPerimeterDalnora returns whatever is written here, 0 or a negative
            // value included, instead of 12.
            component.CustomFields[RibPerimeterDalnoraField] = perimeter.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The default of 100 is used when nothing is stored.
        /// </summary>
        public static double GetLengthBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double value = 100;
            string str = component.CustomFields[LengthBlastingDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                // Malformed stored text makes double.Parse throw FormatException. The fallback of
                // 100 covers only null or empty text, not bad text.
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// No range check, so zero or negative lengths are stored as given.
        /// </summary>
        public static void SetLenghtBlastingDalnora(this IAirComponent component, double lenght)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Writes the same key that GetLengthBlastingDalnora reads, so a stored 0 replaces the
            // default 100 from the next read on.
            component.CustomFields[LengthBlastingDalnoraField] = lenght.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns 21 while the section field is null or empty, otherwise the stored number parsed
        /// with the invariant culture. Unparsable text throws instead of giving 21.
        /// </summary>
        public static double GetSectionBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double value = 21;
            string str = component.CustomFields[SectionBlastingDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetSectionBlastingDalnora(this IAirComponent component, double section)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The invariant format keeps '.' as the decimal mark, so 20.5 is stored as "20.5"
            // whatever the UI culture, and the getter reads back 20.5.
            component.CustomFields[SectionBlastingDalnoraField] = section.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The stored value is the class name of the chosen strategy, so renaming one of these
        /// classes makes saved components fall back to the dead-end type. A null or unknown name
        /// also yields dead-end.
        /// </summary>
        public static BlastingDalnoraRibType GetRibTypeBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[RibTypeBlastingDalnoraField];
            // Each call creates new objects, so the result is never shared with an earlier caller.
            // The dead-end instance is built first because both its own branch and the final
            // fallback return it.
            var deadEndType = new DeadEndBlastingDalnoraRibType();
            // An ordinal, case-sensitive equality test against the short type name. Null never
            // equals a type name, so an unset field drops through to the final return.
            if (typeof(DeadEndBlastingDalnoraRibType).Name == str)
            {
                return deadEndType;
            }
            else if (typeof(ThroughBlastingDalnoraRibType).Name == str)
            {
                // Each branch builds a fresh object. Adding a rib type needs a branch here and a
                // class name that differs from the existing ones, because the setter writes only
                // that name.
                return new ThroughBlastingDalnoraRibType();
            }
            return deadEndType;
        }
        /// <summary>
        /// Stores the runtime class name of ribType, not its declared type.
        /// String.ToString(IFormatProvider) returns the string unchanged, so the culture argument
        /// has no effect on the stored name.
        /// </summary>
        public static void SetRibTypeBlastingDalnora(this IAirComponent component,
            BlastingDalnoraRibType ribType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // GetType().Name is the short class name without namespace. The reader compares
            // against the same short name.
            component.CustomFields[RibTypeBlastingDalnoraField] =
                ribType.GetType().Name.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns 6 while the field is unset or empty, otherwise the stored value. This reader
        /// applies no range check, just like its setter.
        /// </summary>
        public static double GetPowerOutputBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double value = 6;
            string str = component.CustomFields[PowerOutputBlastingDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetPowerOutputBlastingDalnora(this IAirComponent component, double powerOutput)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // With no check, any value given, zero and negatives included, replaces the default 6
            // on the next read.
            component.CustomFields[PowerOutputBlastingDalnoraField] = powerOutput.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Matched by class name; null or unknown text gives the carnallite type. A
        /// BlastingDalnoraOreType subclass that is not listed here is saved but reads back as
        /// carnallite.
        /// </summary>
        public static BlastingDalnoraOreType GetOreTypeTypeBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[OreTypeBlastingDalnoraField];
            // Built before the comparisons because the carnallite branch and the final fallback
            // both return it.
            var carnalliteOreType = new CarnalliteBlastingDalnoraOreType();
            // The three names are compared in turn with ordinal equality. They differ from one
            // another, so at most one branch can match a given text.
            if (typeof(CarnalliteBlastingDalnoraOreType).Name == str)
            {
                return carnalliteOreType;
            }
            else if (typeof(GalliteBlastingDalnoraOreType).Name == str)
            {
                return new GalliteBlastingDalnoraOreType();
            }
            else if (typeof(SylviniteBlastingDalnoraOreType).Name == str)
            {
                return new SylviniteBlastingDalnoraOreType();
            }
            return carnalliteOreType;
        }
        /// <summary>
        /// The getter for this key is GetOreTypeTypeBlastingDalnora. Both use
        /// OreTypeBlastingDalnoraField, and the short runtime class name written here decides which
        /// object the getter builds.
        /// </summary>
        public static void SetOreTypeBlastingDalnora(this IAirComponent component,
            BlastingDalnoraOreType oreType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[OreTypeBlastingDalnoraField] =
                oreType.GetType().Name.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Returns 150 while unset or empty. Stored text is parsed with the invariant culture, and
        /// bad text throws.
        /// </summary>
        public static double GetMassBlastingDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double value = 150;
            string str = component.CustomFields[MassBlastingDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                value = double.Parse(str, CultureInfo.InvariantCulture);
            }
            return value;
        }

        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetMassBlastingDalnora(this IAirComponent component, double mass)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Any double replaces the default 150, zero and negatives included.
            component.CustomFields[MassBlastingDalnoraField] = mass.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// The default is 28800, which is 8 hours if the value is in seconds (8 × 3600).
        /// </summary>
        public static double ShiftDuration(this IAirComponent component)
        {
            // FieldValue calls the lambda only for non-empty text, so an unset field returns 28800
            // without any parsing.
            return FieldValue(
                component,
                AirComponentProps.ShiftDurationField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: 28800);
        }
        /// <summary>
        /// Zero or negative durations are ignored and the previous value stays.
        /// </summary>
        public static void SetShiftDuration(this IAirComponent component, double duration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Using <= rejects zero along with negatives. NaN compares false with every number, so
            // a NaN duration passes this test and is stored as "NaN", which double.Parse reads
            // back as NaN.
            if (duration <= 0)
            {
                return;
            }

            component.CustomFields[AirComponentProps.ShiftDurationField] = duration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to 1. The setter rejects values below 1, so a stored count is never zero unless
        /// written directly into the field.
        /// </summary>
        public static int DepartureCount(this IAirComponent component)
        {
            // int.Parse throws FormatException for text such as "1.5" and OverflowException for
            // numbers outside the int range. Neither case falls back to the default of 1.
            return FieldValue(
                component,
                AirComponentProps.DepartureCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: 1);
        }

        public static void SetDepartureCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 1 and 4 are stored, while 0 and -3 return here. The previous text stays, or
            // the default of 1 if nothing was stored.
            if (count < 1)
            {
                return;
            }

            component.CustomFields[AirComponentProps.DepartureCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset, otherwise the stored integer. The reader does not recheck the
        /// lower bound that its setter enforces.
        /// </summary>
        public static int EngineCount(this IAirComponent component)
        {
            return FieldValue(
                component,
                AirComponentProps.EngineCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: 1);
        }

        /// <summary>
        /// Counts below 1 are ignored, so at least one engine is always assumed.
        /// </summary>
        public static void SetEngineCount(this IAirComponent component, int engineCount)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (engineCount < 1)
            {
                return;
            }

            component.CustomFields[AirComponentProps.EngineCountField] = engineCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stored as the enum's integer value. A number with no defined member is cast through
        /// unchanged rather than rejected.
        /// </summary>
        public static ConsumerLocations ConsumerLocation(this IAirComponent component)
        {
            // Only integer text is accepted. A member name such as "CurrentSection" stored in the
            // field makes int.Parse throw FormatException.
            return FieldValue(
                component,
                AirComponentProps.ConsumerLocationField,
                str => (ConsumerLocations)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: ConsumerLocations.CurrentSection);
        }

        public static void SetConsumerLocation(this IAirComponent component, ConsumerLocations location)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The member's integer is written, for example "2" for a member whose value is 2.
            // Renumbering ConsumerLocations members therefore changes the meaning of saved values.
            component.CustomFields[AirComponentProps.ConsumerLocationField] = ((int)location).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset, so an unset resistance and a stored resistance of 0 look the same
        /// to callers.
        /// </summary>
        public static double GetDuctResistance(this IAirComponent component)
        {
            return FieldValue(
                component,
                AirComponentProps.DuctResistanceField,
                str => double.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: 0);
        }

        public static void SetDuctResistance(this IAirComponent component, double ductResistance)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // No range check: zero and negatives are stored. DuctResistanceSetManuallyField is not
            // touched, so that flag has to be set with its own setter.
            component.CustomFields[AirComponentProps.DuctResistanceField] = ductResistance.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Only the exact text "True" reads as true. Lower-case "true" or any other text reads as
        /// false.
        /// </summary>
        public static bool DuctResistanceSetManually(this IAirComponent component)
        {
            // The converter compares with "True" exactly. FieldValue calls it only for non-empty
            // text, so an unset field gives false through the default, not through the comparison.
            return FieldValue(
                component,
                AirComponentProps.DuctResistanceSetManuallyField,
                str => str == "True",
                defaultValue: false);
        }

        public static void SetDuctResistanceSetManually(this IAirComponent component,
            bool hasDuct)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The literal text written here is what the exact comparison in
            // DuctResistanceSetManually expects.
            component.CustomFields[AirComponentProps.DuctResistanceSetManuallyField]
                = hasDuct ? "True" : "False";
        }

        /// <summary>
        /// Defaults to true, unlike most flags here: a fan is assumed to have a duct until this is
        /// set otherwise.
        /// </summary>
        public static bool ForceFanHasDuct(this IAirComponent component)
        {
            return FieldValue(
                component,
                AirComponentProps.ForceFanHasDuctField,
                str => str == "True",
                defaultValue: true);
        }

        public static void SetForceFanHasDuct(this IAirComponent component,
            bool hasDuct)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[AirComponentProps.ForceFanHasDuctField]
                = hasDuct ? "True" : "False";
        }

        /// <summary>
        /// Same true default as ForceFanHasDuct, so the exhaust side also counts as ducted until
        /// SetExhaustFanHasDuct(false) writes "False".
        /// </summary>
        public static bool ExhaustFanHasDuct(this IAirComponent component)
        {
            return FieldValue(
                component,
                AirComponentProps.ExhaustFanHasDuctField,
                str => str == "True",
                defaultValue: true);
        }

        public static void SetExhaustFanHasDuct(this IAirComponent component,
            bool hasDuct)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[AirComponentProps.ExhaustFanHasDuctField]
                = hasDuct ? "True" : "False";
        }

        /// <summary>
        /// Returns 30 while unset. Stored text is parsed with the invariant culture, and malformed
        /// text throws.
        /// </summary>
        public static double ForceFanHoleLength(this IAirComponent component)
        {
            return FieldValue(component, ForceFanHoleLengthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 30);
        }

        /// <summary>
        /// Only positive lengths are stored.
        /// </summary>
        public static void SetForceFanHoleLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0 and -5 return here, while 12.5 is stored as "12.5".
            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ForceFanHoleLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exhaust twin of ForceFanHoleLength, with its own key and the same default of 30. The two
        /// sides never share a stored value.
        /// </summary>
        public static double ExhaustFanHoleLength(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanHoleLengthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 30);
        }

        public static void SetExhaustFanHoleLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Same positive-only rule as SetForceFanHoleLength, so force and exhaust hole lengths
            // accept the same range.
            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanHoleLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.4 while unset, otherwise the stored diameter parsed with the invariant
        /// culture.
        /// </summary>
        public static double ForceFanHoleDiameter(this IAirComponent component)
        {
            return FieldValue(component, ForceFanHoleDiameterField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.4);
        }

        /// <summary>
        /// Only positive diameters are stored.
        /// </summary>
        public static void SetForceFanHoleDiameter(this IAirComponent component, double diameter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (diameter <= 0)
            {
                return;
            }

            component.CustomFields[ForceFanHoleDiameterField] = diameter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exhaust counterpart of ForceFanHoleDiameter: separate key, same 0.4 default.
        /// </summary>
        public static double ExhaustFanHoleDiameter(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanHoleDiameterField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0.4);
        }

        public static void SetExhaustFanHoleDiameter(this IAirComponent component, double diameter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Zero and negatives leave the exhaust hole diameter unchanged, as on the force side.
            if (diameter <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanHoleDiameterField] = diameter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false, so a duct counts as having no hole until SetForceFanDuctHasHole(true)
        /// writes "True".
        /// </summary>
        public static bool ForceFanDuctHasHole(this IAirComponent component)
        {
            return FieldValue<bool>(component, ForceFanDuctHasHoleField,
                str => str == "True", defaultValue: false);
        }

        public static void SetForceFanDuctHasHole(this IAirComponent component, bool hasHole)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ForceFanDuctHasHoleField] = hasHole ? "True" : "False";
        }

        /// <summary>
        /// Exhaust twin of ForceFanDuctHasHole, with its own key and the same false default.
        /// </summary>
        public static bool ExhaustFanDuctHasHole(this IAirComponent component)
        {
            return FieldValue<bool>(component, ExhaustFanDuctHasHoleField,
                str => str == "True", defaultValue: false);
        }

        public static void SetExhaustFanDuctHasHole(this IAirComponent component, bool hasHole)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanDuctHasHoleField] = hasHole ? "True" : "False";
        }

        /// <summary>
        /// Unset gives Stretchings.Strong. Stored text is cast from its integer without checking
        /// that it names a member.
        /// </summary>
        public static Stretchings ForceFanDuctStretching(this IAirComponent component)
        {
            return FieldValue(component, ForceFanDuctStretchingField,
                str => (Stretchings)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: Stretchings.Strong);
        }

        public static void SetForceFanDuctStretching(this IAirComponent component,
            Stretchings stretching)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Written as the member's integer, so renumbering Stretchings members changes how
            // saved ducts read back.
            component.CustomFields[ForceFanDuctStretchingField] = ((int)stretching).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Exhaust counterpart of ForceFanDuctStretching, with Strong as its default too.
        /// </summary>
        public static Stretchings ExhaustFanDuctStretching(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanDuctStretchingField,
                str => (Stretchings)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: Stretchings.Strong);
        }

        public static void SetExhaustFanDuctStretching(this IAirComponent component,
            Stretchings stretching)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanDuctStretchingField] = ((int)stretching).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset, in line with its setter, which never stores less than 1.
        /// </summary>
        public static int ExhaustHoodCount(this IAirComponent component)
        {
            return FieldValue(component, ExhaustHoodCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Zero and negatives are ignored, so there is always at least one hood.
        /// </summary>
        public static void SetExhaustHoodCount(this IAirComponent component,
            int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The test `count <= 0` rejects the same integers as `count < 1` used by other count
            // setters. Example: 0 returns here and 3 is stored.
            if (count <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustHoodCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false. Only the exact text "True" switches the flag on.
        /// </summary>
        public static bool HasBlacksmithWorks(this IAirComponent component)
        {
            return FieldValue<bool>(component, HasBlacksmithWorksField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasBlacksmithWorks(this IAirComponent component, bool hasBlacksmithWorks)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasBlacksmithWorksField] = hasBlacksmithWorks ? "True" : "False";
        }

        /// <summary>
        /// Returns 2 while unset. The setter keeps stored areas positive.
        /// </summary>
        public static double ExhaustHoodArea(this IAirComponent component)
        {
            return FieldValue(component, ExhaustHoodAreaField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 2);
        }

        /// <summary>
        /// Only positive areas are stored.
        /// </summary>
        public static void SetExhaustHoodArea(this IAirComponent component, double area)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (area <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustHoodAreaField] = area.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false. Only "True" reads as true.
        /// </summary>
        public static bool HasKeroseneCutter(this IAirComponent component)
        {
            return FieldValue<bool>(component, HasKeroseneCutterField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasKeroseneCutter(this IAirComponent component, bool hasKeroseneCutter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasKeroseneCutterField] = hasKeroseneCutter ? "True" : "False";
        }

        /// <summary>
        /// Defaults to false. The flag and AbrasiveWheelD are independent keys, and the wheel
        /// diameter keeps its own value whether or not the flag is on.
        /// </summary>
        public static bool HasAbrasiveTools(this IAirComponent component)
        {
            return FieldValue<bool>(component, HasAbrasiveToolsField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasAbrasiveTools(this IAirComponent component, bool hasAbrasiveTools)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasAbrasiveToolsField] = hasAbrasiveTools ? "True" : "False";
        }

        /// <summary>
        /// Returns 100 while unset. The setter stores only positive diameters.
        /// </summary>
        public static double AbrasiveWheelD(this IAirComponent component)
        {
            return FieldValue(component, AbrasiveWheelDField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 100);
        }

        /// <summary>
        /// Only positive diameters are stored.
        /// </summary>
        public static void SetAbrasiveWheelD(this IAirComponent component, double diameter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (diameter <= 0)
            {
                return;
            }

            component.CustomFields[AbrasiveWheelDField] = diameter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset. A stored 0 can come through SetMachineCount, so callers may get
        /// 0.
        /// </summary>
        public static int MachineCount(this IAirComponent component)
        {
            return FieldValue(component, MachineCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Zero is accepted here, unlike the other count setters, so a count of 0 can be stored;
        /// only negatives are ignored.
        /// </summary>
        public static void SetMachineCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: SetMachineCount(0) stores "0". Because "0" is not empty, MachineCount then
            // returns 0 instead of the default 1. Only -1 and below return here.
            if (count < 0)
            {
                return;
            }

            component.CustomFields[MachineCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 5 while unset.
        /// </summary>
        public static double KeroseneConsumption(this IAirComponent component)
        {
            return FieldValue(component, KeroseneConsumptionField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 5);
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetKeroseneConsumption(this IAirComponent component, double consumption)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0 is stored, while -0.1 returns here and keeps the previous value.
            if (consumption < 0)
            {
                return;
            }

            component.CustomFields[KeroseneConsumptionField] = consumption.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetKeroseneCutterConsumption(this IAirComponent component, double consumption)
        {
            // Writes KeroseneCutterConsumptionField, which is separate from
            // KeroseneConsumptionField, so the two consumptions never overwrite each other.
            if (component == null)
                throw new ArgumentNullException("component");

            if (consumption < 0)
            {
                return;
            }

            component.CustomFields[KeroseneCutterConsumptionField] = consumption.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same default of 5 as KeroseneConsumption but a different key. Setting one leaves the
        /// other at its own value.
        /// </summary>
        public static double KeroseneCutterConsumption(this IAirComponent component)
        {
            return FieldValue(component, KeroseneCutterConsumptionField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 5);
        }

        /// <summary>
        /// Returns 5 while unset, the same fallback as the kerosene readers.
        /// </summary>
        public static double AcetyleneConsumption(this IAirComponent component)
        {
            return FieldValue(component, AcetyleneConsumptionField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 5);
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetAcetyleneConsumption(this IAirComponent component, double consumption)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (consumption < 0)
            {
                return;
            }

            component.CustomFields[AcetyleneConsumptionField] = consumption.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Acetylene. Any stored integer is cast without checking that it is defined.
        /// </summary>
        public static GasWeldingTypes GasWeldingType(this IAirComponent component)
        {
            return FieldValue(component, GasWeldingTypeField,
                str =>  (GasWeldingTypes)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: GasWeldingTypes.Acetylene);
        }

        public static void SetGasWeldingType(this IAirComponent component, GasWeldingTypes weldingType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Stored as the member's integer, the form GasWeldingType parses.
            component.CustomFields[GasWeldingTypeField] = ((int)weldingType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset. SetWeldingPostCount never stores less than 1.
        /// </summary>
        public static int WeldingPostCount(this IAirComponent component)
        {
            return FieldValue(component, WeldingPostCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Counts below 1 are ignored, so at least one post always remains.
        /// </summary>
        public static void SetWeldingPostCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 1)
            {
                return;
            }

            component.CustomFields[WeldingPostCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset, consistent with the setter's refusal of zero.
        /// </summary>
        public static int GasWeldingPostCount(this IAirComponent component)
        {
            return FieldValue(component, GasWeldingPostCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetGasWeldingPostCount(this IAirComponent component, int postCount)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The test `postCount <= 0` rejects the same integers as `< 1`, so gas welding posts
            // and welding posts share one valid range.
            if (postCount <= 0)
            {
                return;
            }

            component.CustomFields[GasWeldingPostCountField] = postCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetKeroseneCutterPostCount(this IAirComponent component, int postCount)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (postCount <= 0)
            {
                return;
            }

            component.CustomFields[KeroseneCutterPostCountField] = postCount.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset. The setter keeps stored counts at 1 or more.
        /// </summary>
        public static int KeroseneCutterPostCount(this IAirComponent component)
        {
            return FieldValue(component, KeroseneCutterPostCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Unset gives FanShaped. Stored integers are cast without validation.
        /// </summary>
        public static OreBreakings OreBreaking(this IAirComponent component)
        {
            return FieldValue(component, OreBreakingField,
                str => (OreBreakings)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: OreBreakings.FanShaped);
        }

        public static void SetOreBreaking(this IAirComponent component, OreBreakings breaking)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Written as the member's integer.
            component.CustomFields[OreBreakingField] = ((int)breaking).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An empty field yields Guid.Empty, not null: FieldValue returns defaultValue before the
        /// converter's empty check can run. ConveyorType then looks up Guid.Empty instead of
        /// returning null.
        /// </summary>
        public static Guid? ConveyorTypeId(this IAirComponent component)
        {
            return FieldValue<Guid?>(component, ConveyorTypeIdField,
                str =>
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        return null;
                    }

                    // Guid.Parse accepts the hyphenated form the setter writes and the other
                    // standard Guid layouts. Any other non-empty text throws FormatException
                    // instead of giving Guid.Empty.
                    return Guid.Parse(str);
                },
                defaultValue: Guid.Empty);
        }

        /// <summary>
        /// A stored id is resolved through ConveyorService on each call. Whatever the service
        /// returns for an unknown id is passed through.
        /// </summary>
        public static StandardConveyor ConveyorType(this IAirComponent component)
        {
            // No null check is needed here. ConveyorTypeId passes the component to FieldValue,
            // which throws ArgumentNullException for null.
            var id = component.ConveyorTypeId();
            if (!id.HasValue)
            {
                return null;
            }

            // The service is asked on every call, so the next call sees a later SetConveyorTypeId;
            // no cached object needs resetting.
            return ConveyorService.Default.Conveyor(id.Value);
        }

        public static void SetConveyorTypeId(this IAirComponent component, Guid? conveyorId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Null clears the field. The Guid readers treat null and empty alike, and
            // Guid.ToString() writes the hyphenated "D" form that Guid.Parse reads back.
            component.CustomFields[ConveyorTypeIdField]
                = conveyorId.HasValue ? conveyorId.Value.ToString() : null;
        }

        /// <summary>
        /// Same rule as ConveyorTypeId. An empty field returns Guid.Empty, so SupportType looks up
        /// Guid.Empty rather than returning null.
        /// </summary>
        public static Guid? SupportTypeId(this IAirComponent component)
        {
            return FieldValue<Guid?>(component, SupportTypeIdField,
                str =>
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        return null;
                    }

                    // Malformed text throws FormatException. Only null or empty text gives the
                    // Guid.Empty default.
                    return Guid.Parse(str);
                },
                defaultValue: Guid.Empty);
        }

        /// <summary>
        /// Resolved through SupportService on each call.
        /// </summary>
        public static StandardSupport SupportType(this IAirComponent component)
        {
            // A null component is rejected inside SupportTypeId by FieldValue, so no check is
            // repeated here.
            var id = component.SupportTypeId();
            if (!id.HasValue)
            {
                return null;
            }

            // Each call queries SupportService.Default, so the result reflects the id stored at
            // the time of the call.
            return SupportService.Default.Support(id.Value);
        }


        /// <summary>
        /// Null is written to clear the field. Reading it back gives Guid.Empty, not null, because
        /// of FieldValue's default.
        /// </summary>
        public static void SetSupportTypeId(this IAirComponent component, Guid? supportId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[SupportTypeIdField]
                = supportId.HasValue ? supportId.Value.ToString() : null;
        }

        /// <summary>
        /// Unlike the conveyor and support readers, the default here is null, so an empty field
        /// makes CyrerixLayer return null without a service lookup.
        /// </summary>
        public static Guid? LayerId(this IAirComponent component)
        {
            return FieldValue<Guid?>(component, LayerIdField,
                str =>
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        return null;
                    }

                    // Same parse as the other Guid readers. Malformed text throws instead of
                    // reading as no layer.
                    return Guid.Parse(str);
                },
                defaultValue: null);
        }

        /// <summary>
        /// Resolved through CyrerixLayerService on each call. An unset layer gives null.
        /// </summary>
        public static CyrerixLayer CyrerixLayer(this IAirComponent component)
        {
            // LayerId throws for a null component, so this method needs no check of its own.
            var id = component.LayerId();
            if (!id.HasValue)
            {
                return null;
            }

            // Queried on every call. No layer object is cached on the component.
            return CyrerixLayerService.Default.Layer(id.Value);
        }

        /// <summary>
        /// A null layer id clears the field, so CyrerixLayer returns null.
        /// </summary>
        public static void SetLayerId(this IAirComponent component, Guid? layerId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Null is stored as a null field value, not "". LayerId's IsNullOrEmpty test treats
            // both alike.
            component.CustomFields[LayerIdField] = layerId.HasValue ? layerId.Value.ToString() : null;
        }

        /// <summary>
        /// The default is null, so an empty field makes MinerModel return null without a lookup.
        /// </summary>
        public static Guid? MinerModelId(this IAirComponent component)
        {
            return FieldValue<Guid?>(component, MinerModelIdField,
                str =>
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        return null;
                    }

                    return Guid.Parse(str);
                },
                defaultValue: null);
        }

        /// <summary>
        /// Resolved through MinerService on each call. An unset model gives null.
        /// </summary>
        public static StandardMiner MinerModel(this IAirComponent component)
        {
            // MinerModelId rejects a null component through FieldValue, so no check is repeated
            // here.
            var id = component.MinerModelId();
            if (!id.HasValue)
            {
                return null;
            }

            // MinerService.Default is asked on every call, so the current stored id is always the
            // one resolved.
            return MinerService.Default.Miner(id.Value);
        }

        /// <summary>
        /// A null modelId clears the field, so MinerModel then returns null.
        /// </summary>
        public static void SetMinerModelId(this IAirComponent component, Guid? modelId)
        {
            if (component == null)
                throw new ArgumentNullException("modelId");

            // Any Guid, Guid.Empty included, is written in hyphenated form and read back as that
            // same Guid. Only null clears the model.
            component.CustomFields[MinerModelIdField] = modelId.HasValue ? modelId.Value.ToString() : null;
        }

        /// <summary>
        /// Returns 400 while unset.
        /// </summary>
        public static double Depth(this IAirComponent component)
        {
            return FieldValue(component, DepthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 400);
        }

        /// <summary>
        /// Zero depth is allowed; only negatives are ignored.
        /// </summary>
        public static void SetDepth(this IAirComponent component, double depth)
        {
            if (component == null)
                throw new ArgumentNullException("depth");

            // Example: 0 is stored, while -1 returns here and keeps the previous depth.
            if (depth < 0)
            {
                return;
            }

            component.CustomFields[DepthField] = depth.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset. SetDustCollectorCount accepts 0, so a reader can get 0 after a
        /// set.
        /// </summary>
        public static int DustCollectorCount(this IAirComponent component)
        {
            return FieldValue(component, DustCollectorCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), defaultValue: 1);
        }

        /// <summary>
        /// Zero collectors are allowed; only negatives are ignored.
        /// </summary>
        public static void SetDustCollectorCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 0)
            {
                return;
            }

            component.CustomFields[DustCollectorCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Disk. Integers are cast without validation.
        /// </summary>
        public static CutterTypes CutterType(this IAirComponent component)
        {
            return FieldValue(component, CutterTypeField,
                str => (CutterTypes)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: CutterTypes.Disk);
        }

        public static void SetCutterType(this IAirComponent component, CutterTypes cutterType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CutterTypeField] = ((int)cutterType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 100 while unset.
        /// </summary>
        public static double MaxDustContent(this IAirComponent component)
        {
            return FieldValue(component, MaxDustContentField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 100);
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetMaxDustContent(this IAirComponent component, double dustContent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (dustContent < 0)
            {
                return;
            }

            component.CustomFields[MaxDustContentField] = dustContent.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 2.5 while unset.
        /// </summary>
        public static double MinerSpeed(this IAirComponent component)
        {
            return FieldValue(component, MinerSpeedField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 2.5);
        }

        /// <summary>
        /// Zero speed is accepted; only negatives are ignored.
        /// </summary>
        public static void SetMinerSpeed(this IAirComponent component, double speed)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (speed < 0)
            {
                return;
            }

            component.CustomFields[MinerSpeedField] = speed.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.8 while unset.
        /// </summary>
        public static double MinerWidth(this IAirComponent component)
        {
            return FieldValue(component, MinerWidthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0.8);
        }

        /// <summary>
        /// Zero width is accepted; only negatives are ignored.
        /// </summary>
        public static void SetMinerWidth(this IAirComponent component, double width)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (width < 0)
            {
                return;
            }

            component.CustomFields[MinerWidthField] = width.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 2 while unset.
        /// </summary>
        public static double MinerHeight(this IAirComponent component)
        {
            return FieldValue(component, MinerHeightField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 2);
        }

        /// <summary>
        /// Zero height is accepted; only negatives are ignored.
        /// </summary>
        public static void SetMinerHeight(this IAirComponent component, double height)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (height < 0)
            {
                return;
            }

            component.CustomFields[MinerHeightField] = height.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Flank. The stored integer is cast without checking that it is defined.
        /// </summary>
        public static MinerTypes MinerType(this IAirComponent component)
        {
            return FieldValue(component, MinerTypeField,
                str => (MinerTypes)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: MinerTypes.Flank);
        }

        public static void SetMinerType(this IAirComponent component, MinerTypes minerType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[MinerTypeField] = ((int)minerType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false. The flag and RelativeCH4Content are separate keys, so setting the
        /// content does not switch on the flag.
        /// </summary>
        public static bool HasRelativeCH4Content(this IAirComponent component)
        {
            return FieldValue(component, HasRelativeCH4ContentField, str => str == "True", defaultValue: false);
        }

        public static void SetHasRelativeCH4Content(this IAirComponent component, bool hasGasContent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasRelativeCH4ContentField] = hasGasContent ? "True" : "False";
        }

        /// <summary>
        /// Returns 0.1 while unset.
        /// </summary>
        public static double CH4Content(this IAirComponent component)
        {
            return FieldValue(component, CH4ContentField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0.1);
        }

        /// <summary>
        /// Zero content is accepted; only negatives are ignored.
        /// </summary>
        public static void SetCH4Content(this IAirComponent component, double content)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (content < 0)
            {
                return;
            }

            component.CustomFields[CH4ContentField] = content.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1.5 while unset.
        /// </summary>
        public static double CH4ContentVariationK(this IAirComponent component)
        {
            return FieldValue(component, CH4ContentVariationKField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 1.5);
        }

        /// <summary>
        /// Values below 1 are ignored, so the variation factor never lowers the content it scales.
        /// </summary>
        public static void SetCH4ContentVariationK(this IAirComponent component, double variationK)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 1 is stored, while 0.99 returns here and the previous factor stays.
            if (variationK < 1)
            {
                return;
            }

            component.CustomFields[CH4ContentVariationKField] = variationK.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.07 while unset.
        /// </summary>
        public static double RelativeCH4Content(this IAirComponent component)
        {
            return FieldValue(component, RelativeCH4ContentField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0.07);
        }

        /// <summary>
        /// Zero content is accepted; only negatives are ignored.
        /// </summary>
        public static void SetRelativeCH4Content(this IAirComponent component, double gasContent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (gasContent < 0)
            {
                return;
            }

            component.CustomFields[RelativeCH4ContentField] = gasContent.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 5 while unset. This count is unrelated to the per-record BatteryCount in the
        /// Batteries list.
        /// </summary>
        public static int BatteryCount(this IAirComponent component)
        {
            return FieldValue(component, BatteryCountField,
                str => int.Parse(str, CultureInfo.InvariantCulture), defaultValue: 5);
        }

        /// <summary>
        /// Zero is allowed; negative counts are ignored.
        /// </summary>
        public static void SetBatteryCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 0)
            {
                return;
            }

            component.CustomFields[BatteryCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false. Only "True" switches it on.
        /// </summary>
        public static bool HasBatteryCharging(this IAirComponent component)
        {
            return FieldValue(component, HasBatteryChargingField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasBatteryCharging(this IAirComponent component, bool hasBatteryCharging)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasBatteryChargingField] = hasBatteryCharging ? "True" : "False";
        }

        /// <summary>
        /// Callers may pass their own fallback. The stored value always wins when present.
        /// </summary>
        public static ElectrodeTypes ElectrodeType(this IAirComponent component, ElectrodeTypes defaultValue = ElectrodeTypes.Other)
        {
            // Each caller's argument decides the fallback, so an unset field can read as different
            // members for different callers. A stored integer is cast without validation.
            return FieldValue(component, ElectrodeTypeField,
                str => (ElectrodeTypes)int.Parse(str, CultureInfo.InvariantCulture), defaultValue: defaultValue);
        }

        public static void SetElectrodeType(this IAirComponent component, ElectrodeTypes type)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ElectrodeTypeField] = ((int)type).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset.
        /// </summary>
        public static double ElectrodeConsumption(this IAirComponent component)
        {
            return FieldValue(component, ElectrodeConsumptionField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 1);
        }

        /// <summary>
        /// Zero consumption is accepted; only negatives are ignored.
        /// </summary>
        public static void SetElectrodeConsumption(this IAirComponent component, double consumption)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (consumption < 0)
            {
                return;
            }

            component.CustomFields[ElectrodeConsumptionField] = consumption.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Defaults to false. It is independent of EngineCount, which still reads 1 while this flag
        /// is off.
        /// </summary>
        public static bool HasEngine(this IAirComponent component)
        {
            return FieldValue(component, HasEngineField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasEngine(this IAirComponent component, bool hasEngine)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasEngineField] = hasEngine ? "True" : "False";
        }


        /// <summary>
        /// Defaults to false and is independent of HasGasWelding, which has its own key.
        /// </summary>
        public static bool HasWelding(this IAirComponent component)
        {
            return FieldValue(component, HasWeldingField,
                str => str == "True", defaultValue: false);
        }

        public static void SetHasWelding(this IAirComponent component, bool hasWelding)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasWeldingField] = hasWelding ? "True" : "False";
        }

        /// <summary>
        /// Defaults to false and is independent of HasWelding.
        /// </summary>
        public static bool HasGasWelding(this IAirComponent component)
        {
            return FieldValue(component, HasGasWeldingField,
                str => str == "True", defaultValue: false);
        }

        /// <summary>
        /// bool.ToString() writes "True" or "False", matching the exact "True" test in
        /// HasGasWelding.
        /// </summary>
        public static void SetHasGasWelding(this IAirComponent component, bool hasWelding)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasGasWeldingField] = hasWelding.ToString();
        }

        /// <summary>
        /// Returns 0 while unset, so an unset bevel and a stored 0 look the same.
        /// </summary>
        public static double BevelLength(this IAirComponent component)
        {
            return FieldValue(component, BevelLengthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), 0);
        }

        /// <summary>
        /// Zero is accepted and equals the unset default.
        /// </summary>
        public static void SetBevelLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length < 0)
            {
                return;
            }

            component.CustomFields[BevelLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 4.0 while unset. The key "RibHeight" is separate from HeightField, whose reader
        /// Height falls back to 40.
        /// </summary>
        public static double RibHeight(this IAirComponent component)
        {
            return FieldValue(component, RibHeightField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 4.0);
        }

        /// <summary>
        /// Only positive heights are stored.
        /// </summary>
        public static void SetRibHeight(this IAirComponent component, double height)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (height <= 0)
            {
                return;
            }

            component.CustomFields[RibHeightField] = height.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 4.05 while unset. The value is stored under the key text "Width".
        /// </summary>
        public static double RibWidth(this IAirComponent component)
        {
            return FieldValue(component, RibWidthField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 4.05);
        }

        /// <summary>
        /// Only positive widths are stored.
        /// </summary>
        public static void SetRibWidth(this IAirComponent component, double width)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (width <= 0)
            {
                return;
            }

            component.CustomFields[RibWidthField] = width.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// An unset field returns an empty string, never null.
        /// </summary>
        public static string Description(this IAirComponent component)
        {
            // The identity converter returns the stored text unchanged. Empty text goes to the
            // default "" anyway, so an unset field and an empty one give the same result.
            return FieldValue(component, DescriptionField, str => str, defaultValue: "");
        }

        /// <summary>
        /// Null is rejected with an exception instead of being ignored. An empty string is the way
        /// to clear the text.
        /// </summary>
        public static void SetDescription(this IAirComponent component, string description)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (description == null)
                throw new ArgumentNullException("description");

            // Stored verbatim without escaping. The description is a single field that is never
            // split, so any characters survive a round trip.
            component.CustomFields[DescriptionField] = description;
        }

        /// <summary>
        /// Format: records separated by '#', fields by ';' in the order
        /// Id;Efficiency;LoadingFactor;Power. Numbers use the invariant culture. Records with fewer
        /// than four fields are skipped silently, but a bad Guid or number throws.
        /// </summary>
        public static IList<ElectricMachine> ElectricMachines(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // A new list is built on every call, so editing the returned list does not change the
            // stored machines. Changes have to go through Add, Update or Remove.
            var machines = new List<ElectricMachine>();
            string str = component.CustomFields[ElectricMachinesField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: text of the form "G1;0.9;0.8;55#G2;0.85;1;30", with G1 and G2 as Guid
                // strings, splits into two records of four items each and gives two machines in
                // stored order.
                var machineDescrs = str.Split('#');
                foreach (var descr in machineDescrs)
                {
                    var items = descr.Split(';');
                    // Extra fields beyond the fourth are ignored, which lets a record carry
                    // trailing data without breaking reads.
                    if (items.Length >= 4)
                    {
                        // An exception here propagates out of the loop, so one damaged record
                        // makes the whole read fail and no machines are returned.
                        var id = Guid.Parse(items[0]);
                        var efficiency = double.Parse(items[1], CultureInfo.InvariantCulture);
                        var factor = double.Parse(items[2], CultureInfo.InvariantCulture);
                        var power = double.Parse(items[3], CultureInfo.InvariantCulture);

                        var machine = new ElectricMachine { Id = id, Efficiency = efficiency, LoadingFactor = factor, Power = power };
                        machines.Add(machine);
                    }
                }
            }

            // The order follows the stored text: Add appends at the end and Update keeps each
            // position.
            return machines;
        }

        /// <summary>
        /// Private, so that the list is only changed through Add, Update and Remove. Those keep Ids
        /// unique. An empty list writes an empty string, which reads back as no machines.
        /// </summary>
        private static void SetElectricMachines(this IAirComponent component, IList<ElectricMachine> machines)
        {
            // There are no null checks. The method is private, and every caller here has already
            // checked the component and passes a list it has just read.
            var result = new StringBuilder();

            // Records are written in list order, which is the order ElectricMachines returns them
            // in.
            for (int i = 0; i < machines.Count; ++i)
            {
                var machine = machines[i];
                // The separator is written before every record except the first, so there is no
                // leading or trailing '#'.
                if (i > 0)
                {
                    result.Append('#');
                }

                // The Guid is appended through its default ToString, the hyphenated form
                // Guid.Parse in ElectricMachines accepts.
                result.Append(machine.Id);
                result.Append(';');
                // Invariant formatting keeps '.' as the decimal mark. In a culture using ',' the
                // value 0.85 would be written "0,85", which the invariant reader would parse as
                // 85.
                result.Append(machine.Efficiency.ToString(CultureInfo.InvariantCulture));
                result.Append(';');
                result.Append(machine.LoadingFactor.ToString(CultureInfo.InvariantCulture));
                result.Append(';');
                result.Append(machine.Power.ToString(CultureInfo.InvariantCulture));
            }

            // The previous text is replaced in full. A single record is never updated in place.
            component.CustomFields[ElectricMachinesField] = result.ToString();
        }

        /// <summary>
        /// Appends at the end. A machine whose Id is already present is ignored, so adding twice is
        /// a no-op and does not update the existing entry.
        /// </summary>
        public static void AddElectricMachine(this IAirComponent component, ElectricMachine machine)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (machine == null)
                throw new ArgumentNullException("machine");

            // The stored list is read fresh. A list the caller holds from an earlier
            // ElectricMachines call plays no part.
            var machines = component.ElectricMachines();
            // Duplicates are detected by Id alone, so two machines with equal values but different
            // Ids are both kept.
            if (!machines.Any(m => m.Id == machine.Id))
            {
                machines.Add(machine);
                // The whole list is serialized again, so one add rewrites every record.
                component.SetElectricMachines(machines);
            }
        }

        /// <summary>
        /// Replaces the entry with the same Id at the same index, keeping the list order. An
        /// unknown Id is a no-op, not an add.
        /// </summary>
        public static void UpdateElectricMachine(this IAirComponent component, ElectricMachine machine)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (machine == null)
                throw new ArgumentNullException("machine");

            var machines = component.ElectricMachines();
            // Matching is by Id only, so every other field of the incoming machine may differ from
            // the stored entry.
            var old = machines.FirstOrDefault(m => m.Id == machine.Id);
            if (old == null)
                return;

            // The found entry came from this list, so IndexOf returns a non-negative position and
            // the branch below runs.
            int index = machines.IndexOf(old);
            if (index >= 0)
            {
                // Example: replacing B in [A, B, C] removes index 1 and inserts the new B there,
                // giving [A, B', C] instead of moving it to the end.
                machines.RemoveAt(index);
                machines.Insert(index, machine);
                component.SetElectricMachines(machines);
            }
        }

        /// <summary>
        /// Removes only the first match. The Add path keeps Ids unique, so at most one entry can
        /// match.
        /// </summary>
        public static void RemoveElectricMachine(this IAirComponent component, Guid machineId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var machines = component.ElectricMachines();
            var item = machines.FirstOrDefault(m => m.Id == machineId);
            if (item != null)
            {
                // The field is rewritten only when an entry was removed. With no match, the stored
                // text is left exactly as it was.
                machines.Remove(item);
                component.SetElectricMachines(machines);
            }
        }

        /// <summary>
        /// Defaults to true, so the stored or default temperature is used unless this is switched
        /// off.
        /// </summary>
        public static bool AirTemperatureIsUserDefined(this IAirComponent component)
        {
            return FieldValue(component, AirTemperatureIsUserDefinedField,
                str => str == "True", defaultValue: true);
        }

        public static void SetAirTemperatureIsUserDefined(this IAirComponent component, bool isUserDefined)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[AirTemperatureIsUserDefinedField] = isUserDefined ? "True" : "False";
        }

        /// <summary>
        /// Returns 23 while unset. The reader does not consult AirTemperatureIsUserDefined and
        /// returns the stored or default value either way.
        /// </summary>
        public static double AirTemperature(this IAirComponent component)
        {
            return FieldValue(component, AirTemperatureField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 23);
        }

        /// <summary>
        /// Only temperatures from -100 to 100 inclusive are stored. Anything outside is ignored
        /// without error.
        /// </summary>
        public static void SetAirTemperature(this IAirComponent component, double temperature)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: -100 and 100 are stored, while 100.5 and -101 return here. NaN fails both
            // comparisons and is stored.
            if (temperature < -100 || temperature > 100)
            {
                return;
            }

            component.CustomFields[AirTemperatureField] = temperature.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Format: '#' between records, ';' between fields in the order
        /// Id;AccumulatorCapacity;AccumulatorCount;BatteryCount. Records shorter than four fields
        /// are skipped; malformed numbers or Guids throw.
        /// </summary>
        public static IList<Battery> Batteries(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var batteries = new List<Battery>();
            string str = component.CustomFields[BatteriesField];
            // An unset or empty field gives an empty list, not null.
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "G1;120;4;2", with G1 as a Guid string, gives one battery with capacity
                // 120, 4 accumulators and a count of 2.
                var batteryDescrs = str.Split('#');
                foreach (var descr in batteryDescrs)
                {
                    var items = descr.Split(';');
                    // Records with more than four fields are read normally, and the extra items
                    // are ignored.
                    if (items.Length >= 4)
                    {
                        var id = Guid.Parse(items[0]);
                        var accCapacity = double.Parse(items[1], CultureInfo.InvariantCulture);
                        // Both counts go through int.Parse, so "4.0" throws even though the
                        // capacity beside it may carry a decimal.
                        var accCount = int.Parse(items[2], CultureInfo.InvariantCulture);
                        var batteryCount = int.Parse(items[3], CultureInfo.InvariantCulture);

                        var battery = new Battery
                        {
                            Id = id,
                            AccumulatorCapacity = accCapacity,
                            AccumulatorCount = accCount,
                            BatteryCount = batteryCount
                        };

                        batteries.Add(battery);
                    }
                }
            }

            // A new list is built on each call. Edits to it are kept only through AddBattery,
            // UpdateBattery or RemoveBattery.
            return batteries;
        }

        /// <summary>
        /// Must write fields in the exact order Batteries reads them. Changing one side alone
        /// misaligns every stored battery.
        /// </summary>
        private static void SetBatteries(this IAirComponent component, IList<Battery> batteries)
        {
            // Private and without null checks. Its callers have already checked the component and
            // pass a list they have just read.
            var result = new StringBuilder();

            for (int i = 0; i < batteries.Count; ++i)
            {
                var battery = batteries[i];
                // The '#' goes before each record except the first, so a single battery produces
                // no separator at all.
                if (i > 0)
                {
                    result.Append('#');
                }

                // The Guid is appended through its default ToString, the hyphenated form Batteries
                // parses.
                result.Append(battery.Id);
                result.Append(';');
                result.Append(battery.AccumulatorCapacity.ToString(CultureInfo.InvariantCulture));
                result.Append(';');
                result.Append(battery.AccumulatorCount.ToString(CultureInfo.InvariantCulture));
                result.Append(';');
                result.Append(battery.BatteryCount.ToString(CultureInfo.InvariantCulture));
            }

            // An empty list writes "", which Batteries reads back as no batteries.
            component.CustomFields[BatteriesField] = result.ToString();
        }

        /// <summary>
        /// Appends at the end. A battery with an Id that is already present is ignored.
        /// </summary>
        public static void AddBattery(this IAirComponent component, Battery battery)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (battery == null)
                throw new ArgumentNullException("battery");

            var batteries = component.Batteries();
            // Duplicates are detected by Id only. A battery with a new Id is appended even if all
            // its other values match an existing one.
            if (!batteries.Any(b => b.Id == battery.Id))
            {
                batteries.Add(battery);
                // The whole field is rewritten with the new battery last.
                component.SetBatteries(batteries);
            }
        }

        /// <summary>
        /// Keeps the replaced battery at its original index. An unknown Id changes nothing.
        /// </summary>
        public static void UpdateBattery(this IAirComponent component, Battery battery)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (battery == null)
                throw new ArgumentNullException("battery");

            var batteries = component.Batteries();
            // Matched by Id. An unknown Id returns without writing anything.
            var old = batteries.FirstOrDefault(b => b.Id == battery.Id);
            if (old == null)
                return;

            int index = batteries.IndexOf(old);
            if (index >= 0)
            {
                // RemoveAt followed by Insert at the same index keeps the battery's place among
                // its neighbours.
                batteries.RemoveAt(index);
                batteries.Insert(index, battery);
                component.SetBatteries(batteries);
            }
        }

        /// <summary>
        /// Removes the first battery with batteryId and rewrites the field. An unknown id leaves
        /// the stored text untouched.
        /// </summary>
        public static void RemoveBattery(this IAirComponent component, Guid batteryId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var batteries = component.Batteries();
            var item = batteries.FirstOrDefault(b => b.Id == batteryId);
            if (item != null)
            {
                batteries.Remove(item);
                component.SetBatteries(batteries);
            }
        }

        /// <summary>
        /// Unset gives Garage. Integers are cast without validation.
        /// </summary>
        public static ServiceCameraTypes ServiceCameraType(this IAirComponent component)
        {
            return FieldValue(component, ServiceCameraTypeField,
                str => (ServiceCameraTypes)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: ServiceCameraTypes.Garage);
        }

        public static void SetServiceCameraType(this IAirComponent component, ServiceCameraTypes cameraType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ServiceCameraTypeField] = ((int)cameraType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 21 while unset.
        /// </summary>
        public static double InitialO2C(this IAirComponent component)
        {
            return FieldValue(component, InitialO2CField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 21);
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored. There is no upper limit.
        /// </summary>
        public static void SetInitialO2C(this IAirComponent component, double o2C)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (o2C < 0)
            {
                return;
            }

            component.CustomFields[InitialO2CField] = o2C.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives ExternalCharge. The stored integer is cast without checking that it is
        /// defined.
        /// </summary>
        public static BlastingMethods BlastingMethod(this IAirComponent component)
        {
            return FieldValue(component, BlastingMethodField,
                str => (BlastingMethods)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: BlastingMethods.ExternalCharge);
        }

        public static void SetBlastingMethod(this IAirComponent component, BlastingMethods method)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[BlastingMethodField] = ((int)method).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default of 900 is used while unset. Only positive periods can be stored.
        /// </summary>
        public static double OreDischargePeriod(this IAirComponent component)
        {
            return FieldValue(component, OreDischargePeriodField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 900);
        }

        public static void SetOreDischargePeriod(this IAirComponent component, double period)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0 and -1 return here, while 0.5 is stored.
            if (period <= 0)
            {
                return;
            }

            component.CustomFields[OreDischargePeriodField] = period.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 400 while unset.
        /// </summary>
        public static double OreDailyProduction(this IAirComponent component)
        {
            return FieldValue(component, OreDailyProductionField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 400);
        }

        /// <summary>
        /// Zero production is allowed; only negatives are ignored.
        /// </summary>
        public static void SetOreDailyProduction(this IAirComponent component, double production)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (production < 0)
            {
                return;
            }

            component.CustomFields[OreDailyProductionField] = production.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives RoundDuct04. Integers are cast without validation.
        /// </summary>
        public static FreeFlowTypes FreeFlowType(this IAirComponent component)
        {
            return FieldValue(component, FreeFlowTypeField,
                str => (FreeFlowTypes)int.Parse(str, CultureInfo.InvariantCulture), defaultValue: FreeFlowTypes.RoundDuct04);
        }

        public static void SetFreeFlowType(this IAirComponent component,
            FreeFlowTypes flowType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[FreeFlowTypeField]
                = ((int)flowType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Ore.
        /// </summary>
        public static MineTypes MineType(this IAirComponent component)
        {
            return FieldValue(component, MineTypeField,
                str => (MineTypes)int.Parse(str, CultureInfo.InvariantCulture), defaultValue: MineTypes.Ore);
        }

        public static void SetMineType(this IAirComponent component, MineTypes mineType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[MineTypeField]
                = ((int)mineType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives LongwallFace.
        /// </summary>
        public static CameraTypes CameraType(this IAirComponent component)
        {
            return FieldValue(component, CameraTypeField,
                str => (CameraTypes)int.Parse(str, CultureInfo.InvariantCulture), defaultValue: CameraTypes.LongwallFace);
        }

        public static void SetCameraType(this IAirComponent component,
            CameraTypes cameraType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CameraTypeField]
                = ((int)cameraType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The integer is cast straight to the enum, so undefined numbers pass through unchanged.
        /// Unset gives Restricted.
        /// </summary>
        public static FlowTypes FlowType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var ft = FlowTypes.Restricted;
            string str = component.CustomFields[FlowTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "1" gives (FlowTypes)1. Text that is not an integer, such as
                // "Restricted", throws FormatException.
                ft = (FlowTypes)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return ft;
        }

        public static void SetFlowType(this IAirComponent component,
            FlowTypes flowType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Written as the member's integer, the form FlowType parses.
            component.CustomFields[FlowTypeField]
                = ((int)flowType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default coefficient applies whenever the field is unset or empty.
        /// </summary>
        public static double RibAlpha(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double alpha = 0.012984516;
            string str = component.CustomFields[RibAlphaField];
            if (!string.IsNullOrEmpty(str))
            {
                // A stored value replaces the default coefficient outright, with no scaling or
                // unit conversion.
                alpha = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return alpha;
        }

        /// <summary>
        /// Zero and negative values are ignored.
        /// </summary>
        public static void SetRibAlpha(this IAirComponent component, double alpha)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0 and -0.01 return here, while 0.02 is stored.
            if (alpha <= 0)
            {
                return;
            }

            component.CustomFields[RibAlphaField]
                = alpha.ToString(CultureInfo.InvariantCulture);
        }

        public static double Leakage(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double leakage = 1;
            string str = component.CustomFields[LeakageField];
            if (!string.IsNullOrEmpty(str))
            {
                // Read as stored. The lower bound of 1 is enforced only by SetLeakage, not by this
                // reader.
                leakage = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return leakage;
        }

        /// <summary>
        /// Values below 1 are ignored, keeping the leakage factor at 1 or above. The default is
        /// also 1, meaning no extra leakage.
        /// </summary>
        public static void SetLeakage(this IAirComponent component, double leakage)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 1 and 1.15 are stored, while 0.95 returns here.
            if (leakage < 1)
            {
                return;
            }

            component.CustomFields[LeakageField]
                = leakage.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default applies when the field is unset or empty. Negative emissions cannot be
        /// stored.
        /// </summary>
        public static double NOxSpecificEmission(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double emission = 6.556e-3;
            string str = component.CustomFields[NOxSpecificEmissionField];
            if (!string.IsNullOrEmpty(str))
            {
                // Read as stored. The reader does not apply the non-negative rule of its setter.
                emission = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return emission;
        }

        /// <summary>
        /// Zero is stored, and only negatives return.
        /// </summary>
        public static void SetNOxSpecificEmission(this IAirComponent component, double emission)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (emission < 0)
            {
                return;
            }

            component.CustomFields[NOxSpecificEmissionField]
                = emission.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default applies when the field is unset or empty. Negative emissions cannot be
        /// stored.
        /// </summary>
        public static double COSpecificEmission(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The fallback 14.26e-3 equals 0.01426.
            double emission = 14.26e-3;
            string str = component.CustomFields[COSpecificEmissionField];
            if (!string.IsNullOrEmpty(str))
            {
                emission = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return emission;
        }

        /// <summary>
        /// Zero is accepted here, unlike SetFuelConsumption, which refuses it.
        /// </summary>
        public static void SetCOSpecificEmission(this IAirComponent component, double emission)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (emission < 0)
            {
                return;
            }

            component.CustomFields[COSpecificEmissionField]
                = emission.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.2 while unset.
        /// </summary>
        public static double FuelConsumption(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double consumption = 0.2;
            string str = component.CustomFields[FuelConsumptionField];
            if (!string.IsNullOrEmpty(str))
            {
                consumption = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return consumption;
        }

        /// <summary>
        /// Zero and negatives are ignored, so fuel consumption is always positive once set.
        /// </summary>
        public static void SetFuelConsumption(this IAirComponent component, double consumption)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (consumption <= 0)
            {
                return;
            }

            component.CustomFields[FuelConsumptionField]
                = consumption.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.0025 while unset.
        /// </summary>
        public static double ExhaustPipeArea(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double area = 0.0025;
            string str = component.CustomFields[ExhaustPipeAreaField];
            if (!string.IsNullOrEmpty(str))
            {
                area = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return area;
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetExhaustPipeArea(this IAirComponent component, double area)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (area <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustPipeAreaField]
                = area.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.01 while unset.
        /// </summary>
        public static double MixingChamberArea(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double area = 0.01;
            string str = component.CustomFields[MixingChamberAreaField];
            if (!string.IsNullOrEmpty(str))
            {
                area = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return area;
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetMixingChamberArea(this IAirComponent component, double area)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (area <= 0)
            {
                return;
            }

            component.CustomFields[MixingChamberAreaField]
                = area.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 3000 while unset.
        /// </summary>
        public static double RotationSpeed(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double speed = 3000;
            string str = component.CustomFields[RotationSpeedField];
            if (!string.IsNullOrEmpty(str))
            {
                speed = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return speed;
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetRotationSpeed(this IAirComponent component, double speed)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (speed <= 0)
            {
                return;
            }

            component.CustomFields[RotationSpeedField]
                = speed.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.005 while unset.
        /// </summary>
        public static double VolumeOfCylinders(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double volume = 0.005;
            string str = component.CustomFields[VolumeOfCylindersField];
            if (!string.IsNullOrEmpty(str))
            {
                volume = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return volume;
        }

        /// <summary>
        /// Zero and negatives are ignored.
        /// </summary>
        public static void SetVolumeOfCylinders(this IAirComponent component, double volume)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (volume <= 0)
            {
                return;
            }

            component.CustomFields[VolumeOfCylindersField]
                = volume.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the exact text "True" counts, so the "True"/"False" written by the setter is
        /// required for the flag to read back as true.
        /// </summary>
        public static bool HasScrubber(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            bool hasScrubber = false;
            string str = component.CustomFields[HasScrubberField];
            if (!string.IsNullOrEmpty(str))
            {
                hasScrubber = str == "True";
            }

            return hasScrubber;
        }

        /// <summary>
        /// bool.ToString() yields "True", which is what HasScrubber compares against.
        /// </summary>
        public static void SetHasScrubber(this IAirComponent component, bool hasScrubber)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[HasScrubberField]
                = hasScrubber.ToString();
        }
        /// <summary>
        /// Returns 5 while unset. GetCameraHeight uses the same fallback.
        /// </summary>
        public static double GetCameraWidth(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double width = 5;
            string str = component.CustomFields[CameraWidthField];
            if (!string.IsNullOrEmpty(str))
            {
                width = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return width;
        }

        /// <summary>
        /// Zero width is accepted; only negatives are ignored.
        /// </summary>
        public static void SetCameraWidth(this IAirComponent component, double cameraWidth)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (cameraWidth < 0)
            {
                return;
            }

            component.CustomFields[CameraWidthField] = cameraWidth.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 5 while unset.
        /// </summary>
        public static double GetCameraHeight(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double height = 5;
            string str = component.CustomFields[CameraHeightField];
            if (!string.IsNullOrEmpty(str))
            {
                height = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return height;
        }

        /// <summary>
        /// Zero height is accepted; only negatives are ignored.
        /// </summary>
        public static void SetCameraHeight(this IAirComponent component, double cameraHeight)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (cameraHeight < 0)
            {
                return;
            }

            component.CustomFields[CameraHeightField] = cameraHeight.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset, so an unset field and a stored 0 look the same.
        /// </summary>
        public static double GetInitialNOxConcentration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double concentration = 0;
            string str = component.CustomFields[InitialNOxConcentrationField];
            if (!string.IsNullOrEmpty(str))
            {
                concentration = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return concentration;
        }

        /// <summary>
        /// Accepts 0 to 100 inclusive. Anything else leaves the stored value unchanged.
        /// </summary>
        public static void SetInitialNOxConcentration(this IAirComponent component, double concentration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0, 42 and 100 are stored, while -1 and 100.1 leave the previous value.
            if (concentration < 0 || concentration > 100)
            {
                return;
            }

            component.CustomFields[InitialNOxConcentrationField] = concentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.08 while unset.
        /// </summary>
        public static double NOxConcentration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double concentration = 0.08;
            string str = component.CustomFields[NOxConcentrationField];
            if (!string.IsNullOrEmpty(str))
            {
                concentration = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return concentration;
        }

        /// <summary>
        /// Same 0 to 100 window as the initial concentration.
        /// </summary>
        public static void SetNOxConcentration(this IAirComponent component, double concentration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (concentration < 0 || concentration > 100)
            {
                return;
            }

            component.CustomFields[NOxConcentrationField] = concentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double GetInitialCOConcentration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double concentration = 0;
            string str = component.CustomFields[InitialCOConcentrationField];
            if (!string.IsNullOrEmpty(str))
            {
                concentration = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return concentration;
        }

        /// <summary>
        /// Values outside 0 to 100 are ignored.
        /// </summary>
        public static void SetInitialCOConcentration(this IAirComponent component, double concentration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (concentration < 0 || concentration > 100)
            {
                return;
            }

            component.CustomFields[InitialCOConcentrationField] = concentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 30 while unset.
        /// </summary>
        public static double GetLengthFromPipelineToPlaceOfLoading(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double length = 30;
            string str = component.CustomFields[LengthFromPipelineToPlaceOfLoadingField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetLengthFromPipelineToPlaceOfLoading(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length < 0)
            {
                return;
            }

            component.CustomFields[LengthFromPipelineToPlaceOfLoadingField] = length.ToString(CultureInfo.InvariantCulture);
        }

        public static double COConcentration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double concentration = 0.2;
            // The constant's name is spelled differently from its key text, "COConcentration". The
            // key text is what ends up in storage.
            string str = component.CustomFields[COConcentrarionField];
            if (!string.IsNullOrEmpty(str))
            {
                concentration = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return concentration;
        }

        /// <summary>
        /// Values outside 0 to 100 are ignored.
        /// </summary>
        public static void SetCOConcentration(this IAirComponent component, double concentration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (concentration < 0 || concentration > 100)
            {
                return;
            }

            // Uses the same constant as COConcentration, so reader and writer agree on the stored
            // key.
            component.CustomFields[COConcentrarionField] = concentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cast from the stored integer without checking that it is defined. Unset gives
        /// Measurement.
        /// </summary>
        public static DefinitionTypes DefinitionType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var dt = DefinitionTypes.Measurement;
            string str = component.CustomFields[DefinitionTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "1" gives (DefinitionTypes)1, while an empty field keeps Measurement.
                dt = (DefinitionTypes)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return dt;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetDefinitionType(this IAirComponent component,
            DefinitionTypes type)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[DefinitionTypeField]
                = ((int)type).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Format: '#' between pairs, ';' between Id and value. Only pairs with exactly two parts
        /// are used; others are skipped. Values go through SetFactorQ, so a repeated Id is handled
        /// however AirConsumption handles a second set.
        /// </summary>
        public static AirConsumption Consumption(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[AirConsumptionField];
            // Created before parsing, so an empty field returns an empty AirConsumption, not null.
            var consumption = new AirConsumption();
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "G1;0.5#G2;1.2", with G1 and G2 as Guid strings, leads to two
                // SetFactorQ calls, one per pair.
                var subItems = str.Split('#');
                foreach (var subItem in subItems)
                {
                    var info = subItem.Split(';');
                    // This must be exactly two, unlike the ">=" checks used for the other lists. A
                    // pair with trailing data is dropped.
                    if (info.Length == 2)
                    {
                        // Guid.Parse and double.Parse throw on bad text and abort the whole read.
                        Guid id = Guid.Parse(info[0]);
                        double value = double.Parse(info[1], CultureInfo.InvariantCulture);

                        // Pairs are applied in stored order, so for a repeated Id the later pair
                        // is applied last.
                        consumption.SetFactorQ(id, value);
                    }
                }
            }

            return consumption;
        }

        public static void SetConsumption(this IAirComponent component, AirConsumption consumption)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (consumption == null)
                throw new ArgumentNullException("consumption");

            var str = new StringBuilder();
            // The pairs are written in the order FactorQs enumerates them. Order does not matter
            // for reading, since each pair is keyed by Id.
            var subItems = consumption.FactorQs.ToList();
            for (int i = 0; i < subItems.Count; ++i)
            {
                var subItem = subItems[i];
                // Checks the builder length instead of the index. A separator is added before
                // every pair except the first, same as the index test elsewhere.
                if (str.Length > 0)
                {
                    str.Append('#');
                }

                // The reader parses this part with Guid.Parse, so each key must format as a Guid.
                str.Append(subItem.Key);
                str.Append(';');
                // Invariant formatting gives a '.' decimal and avoids a ',' that the reader would
                // treat as a thousands separator.
                str.Append(subItem.Value.ToString(CultureInfo.InvariantCulture));
            }

            // An AirConsumption with no entries stores "", which Consumption reads back as an
            // empty object.
            component.CustomFields[AirConsumptionField] = str.ToString();
        }

        /// <summary>
        /// Never returns null: an unregistered TypeId gives an UnknownComponentType, so callers can
        /// use the result without a null check.
        /// </summary>
        public static IAirComponentType ComponentType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // A new lookup through AirService.Default on every call, keyed by component.TypeId.
            var compType = AirService.Default.ComponentType(component.TypeId);
            // The ?? operator substitutes a new UnknownComponentType whenever the lookup yields
            // null.
            return compType ?? new UnknownComponentType();
        }

        /// <summary>
        /// Cross-section area is resolved in order: a value stored by the user, then the geometry
        /// of the rib this component wraps, then a fixed 10. A stored value always wins over the
        /// rib's own geometry.
        /// </summary>
        public static double RibCrossSectionArea(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var str = component.CustomFields[RibCrossAreaField];
            double area = 0;
            // Once any non-empty text is stored, the rib's own geometry is no longer consulted for
            // the area.
            if (!string.IsNullOrEmpty(str))
            {
                area = double.Parse(str, CultureInfo.InvariantCulture);
            }
            else if (component is RibItemComponent)
            {
                // After the `is` test, `as` cannot yield null, so the cast result is used without
                // a null check.
                var ribComponent = component as RibItemComponent;
                // Computed from the rib on every read and never written back, so the value follows
                // later edits to the rib until a value is set explicitly.
                area = AirflowProperties.RibProperties.CrossSectionArea(ribComponent.RibItem.Rib);
            }
            else
            {
                // The fixed 10 applies only to components that are not RibItemComponent and have
                // no stored area.
                area = 10; // Magic number
            }

            return area;
        }

        /// <summary>
        /// Only positive areas are stored. Until one is, the reader keeps deriving the area from
        /// the rib geometry or its fixed fallback.
        /// </summary>
        public static void SetRibCrossSectionArea(this IAirComponent component, double crossArea)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: SetRibCrossSectionArea(0) does nothing, so a RibItemComponent keeps
            // following its rib geometry.
            if (crossArea <= 0)
            {
                return;
            }

            component.CustomFields[RibCrossAreaField] = crossArea.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same precedence as RibCrossSectionArea: the stored value, then the rib geometry, then
        /// 11.2.
        /// </summary>
        public static double RibPerimeter(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var str = component.CustomFields[RibPerimeterField];
            double perimeter = 0;
            if (!string.IsNullOrEmpty(str))
            {
                // From the first stored value on, the stored perimeter wins over the computed one.
                perimeter = double.Parse(str, CultureInfo.InvariantCulture);
            }
            else if (component is RibItemComponent)
            {
                var ribComponent = component as RibItemComponent;
                // Recomputed from the rib on each read and never cached or written back.
                perimeter = AirflowProperties.RibProperties.CalculatePerimeter(ribComponent.RibItem.Rib);
            }
            else
            {
                // The fixed 11.2 is used only for components that are not RibItemComponent and
                // have no stored perimeter.
                perimeter = 11.2; // Magic number
            }

            return perimeter;
        }

        /// <summary>
        /// Only positive values are stored. Until then the perimeter is derived as RibPerimeter
        /// describes.
        /// </summary>
        public static void SetRibPerimeter(this IAirComponent component, double perimeter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (perimeter <= 0)
            {
                return;
            }

            component.CustomFields[RibPerimeterField] = perimeter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 100.0 while unset. Unlike the area and perimeter readers, it never consults the
        /// rib geometry.
        /// </summary>
        public static double RibLength(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double length = 100.0;
            string str = component.CustomFields[RibLengthField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Only positive lengths are stored.
        /// </summary>
        public static void SetRibLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length <= 0)
            {
                return;
            }

            component.CustomFields[RibLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stored as the enum's integer text. Only "0", "1" and "2" are recognised; any other text
        /// falls back to Stope instead of throwing.
        /// </summary>
        public static RibTypes RibType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var ribType = RibTypes.Stope;
            string str = component.CustomFields[RibTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "1" gives Heading, while " 1" or "01" match no case and leave Stope.
                switch (str)
                {
                    case "0":
                        ribType = RibTypes.Stope;
                        break;
                    case "1":
                        ribType = RibTypes.Heading;
                        break;
                    case "2":
                        ribType = RibTypes.PermanentAirway;
                        break;
                }
            }

            return ribType;
        }

        public static void SetRibType(this IAirComponent component, RibTypes ribType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Written without an explicit culture. This is harmless for an int, but it must stay
            // in the digit form that the switch in RibType matches.
            component.CustomFields[RibTypeField] = ((int)ribType).ToString();
        }

        /// <summary>
        /// bool.Parse accepts "True" or "False" in any letter case with surrounding spaces, and
        /// throws on any other text. Other boolean readers in this class instead compare with
        /// "True" exactly and treat anything else as false.
        /// </summary>
        public static bool BlindHeading(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            bool blindHeading = false;
            string str = component.CustomFields[BlindHeadingField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "false" or " FALSE " reads false, but "1" or "yes" throws
                // FormatException instead of reading false.
                blindHeading = bool.Parse(str);
            }

            return blindHeading;
        }

        public static void SetBlindHeading(this IAirComponent component, bool blindHeading)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // bool.ToString() writes "True" or "False", which bool.Parse in BlindHeading reads
            // back.
            component.CustomFields[BlindHeadingField] = blindHeading.ToString();
        }

        /// <summary>
        /// Only "0" (Diesel) and "1" (Gasoline) are recognised. Other text keeps the Diesel
        /// default.
        /// </summary>
        public static EngineTypes EngineType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var engineType = EngineTypes.Diesel;
            string str = component.CustomFields[EngineTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "1" gives Gasoline, while "2" falls through and stays Diesel.
                switch (str)
                {
                    case "0":
                        engineType = EngineTypes.Diesel;
                        break;
                    case "1":
                        engineType = EngineTypes.Gasoline;
                        break;
                }
            }

            return engineType;
        }

        public static void SetEngineType(this IAirComponent component, EngineTypes engineType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // int.ToString() without a culture gives plain digits for these values, the form the
            // switch in EngineType compares.
            component.CustomFields[EngineTypeField] = ((int)engineType).ToString();
        }

        /// <summary>
        /// Returns 0.91 while unset.
        /// </summary>
        public static double EngineEfficiency(this IAirComponent component)
        {
            return FieldValue(component, EngineEfficiencyField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0.91);
        }

        /// <summary>
        /// Efficiency is a fraction. Values outside 0 to 1 inclusive are ignored, so 91 % must be
        /// given as 0.91.
        /// </summary>
        public static void SetEngineEfficiency(this IAirComponent component, double efficiency)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (efficiency < 0 || efficiency > 1)
            {
                return;
            }

            component.CustomFields[EngineEfficiencyField]
                = efficiency.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The caller may supply the fallback power. It is used only when nothing is stored.
        /// </summary>
        public static double EnginePower(this IAirComponent component, double defaultPower = 95)
        {
            // Example: on an unset field, EnginePower() gives 95 and EnginePower(120) gives 120.
            // Once 80 is stored, both give 80.
            return FieldValue(component, EnginePowerField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: defaultPower);
        }

        public static void SetEnginePower(this IAirComponent component, double power)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Zero is stored, and only negatives return.
            if (power < 0)
            {
                return;
            }

            component.CustomFields[EnginePowerField] = power.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int NumberOfPeople(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[NumberOfPeopleField];
            if (!string.IsNullOrEmpty(str))
            {
                // int.Parse rejects "2.5" with FormatException.
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero people is a valid stored value and also the unset default.
        /// </summary>
        public static void SetNumberOfPeople(this IAirComponent component, int numberOfPeople)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (numberOfPeople < 0)
            {
                return;
            }

            component.CustomFields[NumberOfPeopleField]
                = numberOfPeople.ToString(CultureInfo.InvariantCulture);
        }

        public static double InitialGasC(this IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            double result = 0;
            string str = component.CustomFields[InitialGasCField];
            if (!string.IsNullOrEmpty(str))
            {
                result = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Concentration is kept within 0 to 100. Values outside are dropped without error.
        /// </summary>
        public static void SetInitialGasC(this IAirComponent component, double concentration)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            // The two checks together give the range 0 to 100 inclusive. Example: 100 is stored,
            // while 100.01 is dropped by the second check.
            if (concentration < 0)
            {
                return;
            }

            if (concentration > 100)
            {
                return;
            }

            component.CustomFields[InitialGasCField]
                = concentration.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double GasEmission(this IAirComponent component)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            double result = 0;
            string str = component.CustomFields[GasEmissionField];
            if (!string.IsNullOrEmpty(str))
            {
                result = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetGasEmission(this IAirComponent component, double emission)
        {
            if (component == null)
            {
                throw new ArgumentNullException("component");
            }

            if (emission < 0)
            {
                return;
            }

            component.CustomFields[GasEmissionField] = emission.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The switch runs on the raw string, and null matches no case. An unset field and any
        /// unknown text both give Force.
        /// </summary>
        public static StopeVentMethods StopeVentMethod(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            StopeVentMethods ventMethod = StopeVentMethods.Force;
            string str = component.CustomFields[StopeVentMethodField];
            // Example: "1" gives Exhaust and "2" gives Combined. Any other text, null included,
            // leaves Force.
            switch (str)
            {
                case "0":
                    ventMethod = StopeVentMethods.Force;
                    break;
                case "1":
                    ventMethod = StopeVentMethods.Exhaust;
                    break;
                case "2":
                    ventMethod = StopeVentMethods.Combined;
                    break;
            }

            return ventMethod;
        }

        public static void SetStopeVentMethod(this IAirComponent component, StopeVentMethods ventMethod)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The invariant integer text is the exact form the switch in StopeVentMethod compares.
            component.CustomFields[StopeVentMethodField] = ((int)ventMethod).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 30.0 while unset.
        /// </summary>
        public static double VentPeriod(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var period = 30.0;
            string str = component.CustomFields[VentPeriodField];
            if (!string.IsNullOrEmpty(str))
            {
                period = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return period;
        }

        /// <summary>
        /// Only positive periods are stored.
        /// </summary>
        public static void SetVentPeriod(this IAirComponent component, double ventPeriod)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (ventPeriod <= 0)
            {
                return;
            }

            component.CustomFields[VentPeriodField] = ventPeriod.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 70.0 while unset.
        /// </summary>
        public static double ExplosiveFumes(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double fumes = 70.0;
            string str = component.CustomFields[ExplosiveFumesField];
            if (!string.IsNullOrEmpty(str))
            {
                fumes = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return fumes;
        }

        /// <summary>
        /// Only positive values are stored.
        /// </summary>
        public static void SetExplosiveFumes(this IAirComponent component, double fumes)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (fumes <= 0)
            {
                return;
            }

            component.CustomFields[ExplosiveFumesField] = fumes.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 2.0 while unset. The Galravex mass has its own key with the same fallback.
        /// </summary>
        public static double ExplosiveMass(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double weight = 2.0;
            string str = component.CustomFields[ExplosiveMassField];
            if (!string.IsNullOrEmpty(str))
            {
                weight = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return weight;
        }

        /// <summary>
        /// Reads the Galravex explosive mass field and falls back to 2.0.
        /// </summary>
        public static double ExplosiveMassForGalravexMethod(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double weight = 2.0;
            string str = component.CustomFields[ExplosiveMassGalravexField];
            if (!string.IsNullOrEmpty(str))
            {
                weight = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return weight;
        }

        /// <summary>
        /// Reads TimeGalravexField with a fallback of 2.0 and parses stored text with the invariant
        /// culture.
        /// </summary>
        public static double TimeForGalravexMethod(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double weight = 2.0;
            string str = component.CustomFields[TimeGalravexField];
            if (!string.IsNullOrEmpty(str))
            {
                weight = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return weight;
        }

        /// <summary>
        /// Only positive masses are stored. This setter writes ExplosiveMassField, not the Galravex
        /// field.
        /// </summary>
        public static void SetExplosiveMass(this IAirComponent component, double weight)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (weight <= 0)
            {
                return;
            }

            component.CustomFields[ExplosiveMassField] = weight.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The stored integer is cast straight to the enum. Unset gives SublevelCaving.
        /// </summary>
        public static MiningMethods MiningMethod(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var method = MiningMethods.SublevelCaving;
            string str = component.CustomFields[MiningMethodField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "0" gives (MiningMethods)0, while non-integer text throws
                // FormatException.
                method = (MiningMethods)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return method;
        }

        public static void SetMiningMethod(this IAirComponent component, MiningMethods method)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Stored as the member's integer.
            component.CustomFields[MiningMethodField] = ((int)method).ToString(CultureInfo.InvariantCulture);
        }

        public static bool DeepHoles(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            bool deepHoles = false;
            string str = component.CustomFields[DeepHolesField];
            if (!string.IsNullOrEmpty(str))
            {
                // Only "True" sets the flag. A lower-case "true" reads as false.
                deepHoles = str == "True";
            }

            return deepHoles;
        }

        public static void SetDeepHoles(this IAirComponent component, bool deepHoles)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Writes the literal "True" or "False" that DeepHoles compares against.
            component.CustomFields[DeepHolesField] = deepHoles ? "True" : "False";
        }

        /// <summary>
        /// The caller may pass its own fallback. The stored value takes precedence when present.
        /// </summary>
        public static double TotalVolume(this IAirComponent component, double defaultValue = 10000)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: while unset, TotalVolume() gives 10000 and TotalVolume(500) gives 500.
            // After SetTotalVolume(2000), both give 2000.
            double totalVolume = defaultValue;
            string str = component.CustomFields[TotalVolumeField];
            if (!string.IsNullOrEmpty(str))
            {
                totalVolume = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return totalVolume;
        }

        /// <summary>
        /// Only positive volumes are stored.
        /// </summary>
        public static void SetTotalVolume(this IAirComponent component, double totalVolume)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (totalVolume <= 0)
            {
                return;
            }

            component.CustomFields[TotalVolumeField] = totalVolume.ToString(CultureInfo.InvariantCulture);
        }

        public static bool SeveralLevels(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            bool severalLevels = false;
            string str = component.CustomFields[SeveralLevelsField];
            if (!string.IsNullOrEmpty(str))
            {
                severalLevels = str == "True";
            }

            return severalLevels;
        }

        /// <summary>
        /// bool.ToString() produces "True"/"False", matching the exact comparison in SeveralLevels.
        /// </summary>
        public static void SetSeveralLevels(this IAirComponent component, bool severalLevels)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[SeveralLevelsField] = severalLevels.ToString();
        }

        /// <summary>
        /// Stored as an integer cast straight to the enum, so combined or undefined numbers come
        /// back unchanged. Unset gives Top.
        /// </summary>
        public static ContactSurfaces ContactSurfaces(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // In an expression, the bare name ContactSurfaces would bind to this method, so the
            // enum member is reached through the AirRequirements namespace.
            ContactSurfaces contactSurfaces = AirRequirements.ContactSurfaces.Top;
            string str = component.CustomFields[ContactSurfacesField];
            if (!string.IsNullOrEmpty(str))
            {
                // Returns straight from inside the if, so the local variable serves only as the
                // unset fallback.
                return (ContactSurfaces)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return contactSurfaces;
        }

        public static void SetContactSurfaces(this IAirComponent component, ContactSurfaces contactSurfaces)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ContactSurfacesField] = ((int)contactSurfaces).ToString(CultureInfo.InvariantCulture);
        }

        public static double MineSectionQ(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Returns 100.0 while unset.
            double mineSectionQ = 100.0;
            string str = component.CustomFields[MineSectionQField];
            if (!string.IsNullOrEmpty(str))
            {
                mineSectionQ = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return mineSectionQ;
        }

        /// <summary>
        /// Only positive values are stored.
        /// </summary>
        public static void SetMineSectionQ(this IAirComponent component, double mineSectionQ)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (mineSectionQ <= 0)
            {
                return;
            }

            component.CustomFields[MineSectionQField] = mineSectionQ.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only "0" and "1" are recognised. Unset or unknown text gives ByDeltaP.
        /// </summary>
        public static SealDefinitionTypes SealDefinitionType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            SealDefinitionTypes sealType = SealDefinitionTypes.ByDeltaP;
            string str = component.CustomFields[SealDefinitionTypeField];
            // Null text matches no case, so an unset field keeps ByDeltaP.
            switch (str)
            {
                case "0":
                    sealType = SealDefinitionTypes.ByDeltaP;
                    break;
                case "1":
                    sealType = SealDefinitionTypes.ByQ;
                    break;
            }

            return sealType;
        }

        public static void SetSealDefinitionType(this IAirComponent component, SealDefinitionTypes sealType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[SealDefinitionTypeField] = ((int)sealType).ToString(CultureInfo.InvariantCulture);
        }

        public static double SealQ(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Returns 0 while unset.
            double sealQ = 0;
            string str = component.CustomFields[SealQField];
            if (!string.IsNullOrEmpty(str))
            {
                sealQ = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return sealQ;
        }

        /// <summary>
        /// Zero is accepted and equals the unset default.
        /// </summary>
        public static void SetSealQ(this IAirComponent component, double sealQ)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (sealQ < 0)
            {
                return;
            }

            component.CustomFields[SealQField] = sealQ.ToString(CultureInfo.InvariantCulture);
        }

        public static double SealDeltaP(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The default of 5 Pa is converted to millimetres of water column, about 0.51 mm since
            // 1 mm w.c. is about 9.81 Pa. The stored value is therefore in mm w.c., not pascals.
            double sealDeltaP = BRASAREX.WelmeRen.Common.Conversions.FromPascalToMmWaterColumn(5);
            string str = component.CustomFields[SealDeltaPField];
            if (!string.IsNullOrEmpty(str))
            {
                // A stored value is used as it is, without the Pascal conversion applied to the
                // default.
                sealDeltaP = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return sealDeltaP;
        }

        /// <summary>
        /// Only positive values are stored. They are in the same mm water column unit as the
        /// default.
        /// </summary>
        public static void SetSealDeltaP(this IAirComponent component, double deltaP)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (deltaP <= 0)
            {
                return;
            }

            component.CustomFields[SealDeltaPField] = deltaP.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only "0" (Airlock) and "1" (Crossing) are recognised. Anything else gives Airlock.
        /// </summary>
        public static SealTypes SealType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            SealTypes sealType = SealTypes.Airlock;
            string str = component.CustomFields[SealTypeField];
            // Example: "1" gives Crossing, while null or "2" keeps Airlock.
            switch (str)
            {
                case "0":
                    sealType = SealTypes.Airlock;
                    break;
                case "1":
                    sealType = SealTypes.Crossing;
                    break;
            }

            return sealType;
        }

        /// <summary>
        /// Stores the runtime class name without its namespace. GetCh4LayerDalnora compares against
        /// the same short names.
        /// </summary>
        public static void SetCh4LayerDalnora(this IAirComponent component, CH4Layer ch4Layer)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CH4LayerDalnoraField] =
                ch4Layer.GetType().Name;
        }
        /// <summary>
        /// Matched by short class name. Any unlisted CH4Layer subclass is written but reads back as
        /// ByMeasurementsCH4Layer, as does an unset field.
        /// </summary>
        public static CH4Layer GetCh4LayerDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[CH4LayerDalnoraField];
            // Built before the comparisons because both its own branch and the fallback return it.
            var byMeasurements = new ByMeasurementsCH4Layer();
            // Names are compared in a fixed order. They all differ, so at most one branch matches
            // a given text.
            if (typeof(ByMeasurementsCH4Layer).Name == str)
            {
                return byMeasurements;
            }
            else if (typeof(ABCH4Layer).Name == str)
            {
                return new ABCH4Layer();
            }
            else if (typeof(BcCH4Layer).Name == str)
            {
                return new BcCH4Layer();
            }
            else if (typeof(BkCH4Layer).Name == str)
            {
                return new BkCH4Layer();
            }
            else if (typeof(BVCH4Layer).Name == str)
            {
                return new BVCH4Layer();
            }
            else if (typeof(KR1CH4Layer).Name == str)
            {
                return new KR1CH4Layer();
            }
            else if (typeof(KR2CH4Layer).Name == str)
            {
                return new KR2CH4Layer();
            }
            else if (typeof(KR3CH4Layer).Name == str)
            {
                return new KR3CH4Layer();
            }

            return byMeasurements;
        }
        /// <summary>
        /// The runtime class name is stored, so a subclass of one of the four known types reads
        /// back as ActualVolumeWeight.
        /// </summary>
        public static void SetCH4VolumeWeightDalnora(this IAirComponent component,
            CH4VolumeWeight volumeWeight)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CH4VolumeWeightDalnoraField] =
                volumeWeight.GetType().Name;
        }

        /// <summary>
        /// Matched by short class name. Unset or unknown text gives ActualVolumeWeight.
        /// </summary>
        public static CH4VolumeWeight GetCH4VolumeWeightDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[CH4VolumeWeightDalnoraField];
            // Built first because its branch and the fallback both return it. The other branches
            // build new objects.
            var actual = new ActualVolumeWeight();

            if (typeof(ActualVolumeWeight).Name == str)
            {
                return actual;
            }
            else if (typeof(CarnalliteOreVolumeWeight).Name == str)
            {
                return new CarnalliteOreVolumeWeight();
            }
            else if (typeof(GalliteOreVolumeWeight).Name == str)
            {
                return new GalliteOreVolumeWeight();
            }
            else if (typeof(SylviniteOreVolumeWeight).Name == str)
            {
                return new SylviniteOreVolumeWeight();
            }

            return actual;
        }
        /// <summary>
        /// Matched by short class name. Unset or unknown text gives the gas-air-shooting variant.
        /// </summary>
        public static CH4Debit GetCh4DebitDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            string str = component.CustomFields[CH4DebitDalnoraField];
            // Built first since it is both the first match and the fallback.
            var accordingToTheResultsOfGasAirShooting = new AccordingToTheResultsOfGasAirShootingCh4Debit();
            if (typeof(AccordingToTheResultsOfGasAirShootingCh4Debit).Name == str)
            {
                return accordingToTheResultsOfGasAirShooting;
            }
            else if (typeof(AccordingToProjectDataCh4Debit).Name == str)
            {
                return new AccordingToProjectDataCh4Debit();
            }
            else if (typeof(WhenDrillingAndBlastingCh4Debit).Name == str)
            {
                return new WhenDrillingAndBlastingCh4Debit();
            }
            return accordingToTheResultsOfGasAirShooting;
        }
        /// <summary>
        /// Writes the short runtime class name. A type outside the three listed in
        /// GetCh4DebitDalnora reads back as the gas-air-shooting variant.
        /// </summary>
        public static void SetCh4DebitDalnora(this IAirComponent component,
            CH4Debit ch4Debit)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CH4DebitDalnoraField] =
                ch4Debit.GetType().Name;
        }

        /// <summary>
        /// Returns 0.05 while unset. The value is written by SetGasContentDalnora.
        /// </summary>
        public static double GetGasContentCH4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double gasContent = 0.05;
            string str = component.CustomFields[GasContentCH4DalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                gasContent = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return gasContent;
        }

        /// <summary>
        /// Returns 0.002 while unset. The value is written by SetGasContentH2SDalnora.
        /// </summary>
        public static double GetGasContentH2SDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double gasContent = 0.002;
            string str = component.CustomFields[GasContentH2SDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                gasContent = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return gasContent;
        }

        /// <summary>
        /// Writes the CH4 field only. The H2S content has its own setter.
        /// </summary>
        public static void SetGasContentDalnora(this IAirComponent component, double gasContent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[GasContentCH4DalnoraField]
                = gasContent.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// No range check, so any value replaces the default 0.002.
        /// </summary>
        public static void SetGasContentH2SDalnora(this IAirComponent component, double gasContent)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[GasContentH2SDalnoraField]
                = gasContent.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1.1 while unset.
        /// </summary>
        public static double GetCoefficientIrregularityCh4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double koeffIrregularity = 1.1;
            string str = component.CustomFields[CoefficientIrregularityField];
            if (!string.IsNullOrEmpty(str))
            {
                koeffIrregularity = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return koeffIrregularity;
        }
        /// <summary>
        /// No range check, so any value is stored as given.
        /// </summary>
        public static void SetCoefficientIrregularityCH4Dalnora(this IAirComponent component, 
            double koeffIrregularity)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[CoefficientIrregularityField] 
                = koeffIrregularity.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// No range check on the stored value.
        /// </summary>
        public static void SetGasReservoirsCH4Dalnora(this IAirComponent component, double gasReservoirs)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[GasReservoirsCH4DalnoraField]
                = gasReservoirs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.06 while unset.
        /// </summary>
        public static double GetGasReservoirsCH4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double gasReservoirs = 0.06;
            string str = component.CustomFields[GasReservoirsCH4DalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                gasReservoirs = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return gasReservoirs;
        }

        /// <summary>
        /// Returns 18 while unset.
        /// </summary>
        public static double GetRepulsedVolumeCH4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double repulsedVolume = 18;
            string str = component.CustomFields[RepulsedVolumeCH4DalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                repulsedVolume = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return repulsedVolume;
        }
        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetRepulsedVolumeCH4Dalnora(this IAirComponent component, double repulsedVolume)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[RepulsedVolumeCH4DalnoraField]
                = repulsedVolume.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.4 while unset. This number is separate from CH4VolumeWeightDalnoraField, which
        /// stores a class name.
        /// </summary>
        public static double GetVolumeWeightCH4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double volumeWeight = 0.4;
            string str = component.CustomFields[VolumeWeightCH4DalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                volumeWeight = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return volumeWeight;
        }

        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetVolumeWeightCH4Dalnora(this IAirComponent component, double volumeWeight)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[VolumeWeightCH4DalnoraField]
                = volumeWeight.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Writes the CH4 performance field only. H2S performance is set through
        /// SetPerformanceH2SDalnora.
        /// </summary>
        public static void SetPerformanceDalnora(this IAirComponent component, double performance)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[PerformanceCH4DalnoraField]
                = performance.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 8 while unset. The value is written by SetPerformanceDalnora.
        /// </summary>
        public static double GetPerformanceCh4Dalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double performance = 8;
            string str = component.CustomFields[PerformanceCH4DalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                performance = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return performance;
        }
        /// <summary>
        /// Same default of 8 as the CH4 performance, but a separate key.
        /// </summary>
        public static double GetPerformanceH2SDalnora(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double performance = 8;
            string str = component.CustomFields[PerformanceH2SDalnoraField];
            if (!string.IsNullOrEmpty(str))
            {
                performance = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return performance;
        }

        /// <summary>
        /// Stored without validation.
        /// </summary>
        public static void SetPerformanceH2SDalnora(this IAirComponent component, double performance)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[PerformanceH2SDalnoraField]
                = performance.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Written as the member's integer. SealType recognises only "0" and "1".
        /// </summary>
        public static void SetSealType(this IAirComponent component, SealTypes sealType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[SealTypeField] = ((int)sealType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Format: '#' between walls, ';' between fields in the order
        /// Id;DisplayName;WallType;DeltaP;Q;Surface. The enums are stored as integers. Records with
        /// fewer than six fields are skipped.
        /// </summary>
        public static IEnumerable<SealWall> SealWalls(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var seals = new List<SealWall>();
            string str = component.CustomFields[SealWallsField];
            // An unset or empty field gives an empty sequence. The result is a new List, so
            // callers can change it without touching the stored text.
            if (!string.IsNullOrEmpty(str))
            {
                var sealDescrs = str.Split('#');
                foreach (var descr in sealDescrs)
                {
                    var items = descr.Split(';');
                    // Records with more than six fields are still read from their first six. A
                    // record with fewer is skipped without error.
                    if (items.Length >= 6)
                    {
                        var id = Guid.Parse(items[0]);
                        // The name is stored raw. A name containing ';' or '#' splits into extra
                        // fields or records when read back, so names must not contain those
                        // characters.
                        var name = items[1];
                        // Enums come back from their integers without validation. Text such as
                        // "2.0" throws, because int.Parse accepts no decimals.
                        var wallType = (SealWallTypes)int.Parse(items[2], CultureInfo.InvariantCulture);
                        var dp = double.Parse(items[3], CultureInfo.InvariantCulture);
                        var q = double.Parse(items[4], CultureInfo.InvariantCulture);
                        var surface = (SealWallSurfaces)int.Parse(items[5], CultureInfo.InvariantCulture);

                        var seal = new SealWall
                        {
                            Id = id,
                            DisplayName = name,
                            WallType = wallType,
                            DeltaP = dp,
                            Q = q,
                            Surface = surface
                        };

                        seals.Add(seal);
                    }
                }
            }

            return seals;
        }

        private static void SetSealWalls(this IAirComponent component, List<SealWall> sealWalls)
        {
            var strSb = new StringBuilder();
            // Takes a copy of the list and serializes that copy in order.
            var subItems = sealWalls.ToList();
            for (int i = 0; i < subItems.Count; ++i)
            {
                var subItem = subItems[i];
                if (i > 0)
                {
                    strSb.Append('#');
                }

                strSb.Append(subItem.Id);
                strSb.Append(';');
                // Written without escaping. The DisplayName must not contain ';' or '#', because
                // SealWalls splits on them.
                strSb.Append(subItem.DisplayName);
                strSb.Append(';');
                // Enums are written as integers, the form SealWalls casts back.
                strSb.Append(((int)subItem.WallType).ToString(CultureInfo.InvariantCulture));
                strSb.Append(';');
                strSb.Append(subItem.DeltaP.ToString(CultureInfo.InvariantCulture));
                strSb.Append(';');
                strSb.Append(subItem.Q.ToString(CultureInfo.InvariantCulture));
                strSb.Append(';');
                strSb.Append(((int)subItem.Surface).ToString(CultureInfo.InvariantCulture));
            }

            // The whole field is replaced, and an empty list stores "".
            component.CustomFields[SealWallsField] = strSb.ToString();
        }

        /// <summary>
        /// New walls go to the front of the list, unlike batteries and machines, which are
        /// appended. A wall whose Id already exists is ignored.
        /// </summary>
        public static void AddSealWall(this IAirComponent component, SealWall sealWall)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (sealWall == null)
                throw new ArgumentNullException("sealWall");

            // ToList turns the returned sequence into a List so that Insert can be used.
            var sealWalls = component.SealWalls().ToList();
            if (!sealWalls.Any(w => w.Id == sealWall.Id))
            {
                // Example: adding W to [A, B] gives [W, A, B], so SealWalls returns the newest
                // wall first.
                sealWalls.Insert(0, sealWall);
                component.SetSealWalls(sealWalls);
            }
        }

        /// <summary>
        /// Keeps the wall at its position. A wall whose Id is not present is not added.
        /// </summary>
        public static void UpdateSealWall(this IAirComponent component, SealWall sealWall)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (sealWall == null)
                throw new ArgumentNullException("sealWall");

            var sealWalls = component.SealWalls().ToList();
            // Matched by Id only. Every other field may differ.
            var oldSeal = sealWalls.FirstOrDefault(w => w.Id == sealWall.Id);
            if (oldSeal == null)
                return;

            int index = sealWalls.IndexOf(oldSeal);
            if (index >= 0)
            {
                // Removing and inserting at the same index keeps the wall's place.
                sealWalls.RemoveAt(index);
                sealWalls.Insert(index, sealWall);
                component.SetSealWalls(sealWalls);
            }
        }

        public static void RemoveSealWall(this IAirComponent component, Guid sealWallId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var sealWalls = component.SealWalls().ToList();
            // Takes the first wall with that Id. Nothing is written when none matches.
            var oldSeal = sealWalls.FirstOrDefault(s => s.Id == sealWallId);

            if (oldSeal != null)
            {
                sealWalls.Remove(oldSeal);
                component.SetSealWalls(sealWalls);
            }
        }

        /// <summary>
        /// Returns 50.0 while unset.
        /// </summary>
        public static double ForceFanDuctLength(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 50.0;
            string str = component.CustomFields[ForceFanDuctLengthField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Same 50.0 default as the force duct, but a separate key.
        /// </summary>
        public static double ExhaustFanDuctLength(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 50.0;
            string str = component.CustomFields[ExhaustFanDuctLengthField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Zero length is accepted, unlike the section length setter, which requires a positive
        /// value.
        /// </summary>
        public static void SetForceFanDuctLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length < 0)
            {
                return;
            }

            component.CustomFields[ForceFanDuctLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is accepted and negatives are ignored, as on the force side.
        /// </summary>
        public static void SetExhaustFanDuctLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuctLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 10.0 while unset.
        /// </summary>
        public static double ForceFanDuctSectionLength(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 10.0;
            string str = component.CustomFields[ForceFanDuctSectionLengthField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Same 10.0 default, exhaust key.
        /// </summary>
        public static double ExhaustFanDuctSectionLength(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 10.0;
            string str = component.CustomFields[ExhaustFanDuctSectionLengthField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// The length must be positive; zero and negatives are ignored.
        /// </summary>
        public static void SetForceFanDuctSectionLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("length");

            // Example: 0 returns here, while 6 is stored.
            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ForceFanDuctSectionLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule as the force section length: only positive lengths are stored.
        /// </summary>
        public static void SetExhaustFanDuctSectionLength(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("length");

            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuctSectionLengthField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0.5 while unset.
        /// </summary>
        public static double ForceFanDuctDiameter(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var diameter = 0.5;
            string str = component.CustomFields[ForceFanDuctDiameterField];
            if (!string.IsNullOrEmpty(str))
            {
                diameter = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return diameter;
        }

        /// <summary>
        /// Same default of 0.5, separate exhaust key.
        /// </summary>
        public static double ExhaustFanDuctDiameter(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var diameter = 0.5;
            string str = component.CustomFields[ExhaustFanDuctDiameterField];
            if (!string.IsNullOrEmpty(str))
            {
                diameter = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return diameter;
        }

        /// <summary>
        /// Only positive diameters are stored.
        /// </summary>
        public static void SetForceFanDuctDiameter(this IAirComponent component, double diameter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (diameter <= 0)
            {
                return;
            }

            component.CustomFields[ForceFanDuctDiameterField] = diameter.ToString(CultureInfo.InvariantCulture);

        }
        /// <summary>
        /// Negative values are ignored, keeping -1 free as the "unset" result of GetCrossAreaType.
        /// </summary>
        public static void SetCrossAreaType(this IAirComponent component, int type)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (type < 0)
            {
                return;
            }

            // type.ToString() uses the current culture, but a non-negative int formats as plain
            // digits, which GetCrossAreaType parses back.
            component.CustomFields[CrossAreaTypeRib] = type.ToString();

        }
        /// <summary>
        /// Unset returns -1, which SetCrossAreaType cannot store because it rejects negatives. -1
        /// therefore always means "never set". int.Parse here uses the current culture.
        /// </summary>
        public static int GetCrossAreaType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");
            var field = component.CustomFields[CrossAreaTypeRib];
            if (String.IsNullOrEmpty(field))
            {
                return -1;
            }
            // Non-digit text throws FormatException. Bad text has no fallback to -1.
            return int.Parse(field);
        }

        /// <summary>
        /// Only positive diameters are stored, as on the force side.
        /// </summary>
        public static void SetExhaustFanDuctDiameter(this IAirComponent component, double diameter)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (diameter <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuctDiameterField] = diameter.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The turn, tap and tee readers share this shape: 0 while unset, invariant int.Parse
        /// otherwise, so text such as "1.0" throws.
        /// </summary>
        public static int ForceFanDuct90Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ForceFanDuct90TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Exhaust counterpart of ForceFanDuct90Turns, with its own key and default 0.
        /// </summary>
        public static int ExhaustFanDuct90Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ExhaustFanDuct90TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero turns is valid and is the default. Only negatives are ignored.
        /// </summary>
        public static void SetForceFanDuct90Turns(this IAirComponent component, int number)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (number < 0)
            {
                return;
            }

            component.CustomFields[ForceFanDuct90TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same non-negative rule as the force 90-degree turns.
        /// </summary>
        public static void SetExhaustFanDuct90Turns(this IAirComponent component, int number)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (number < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuct90TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ForceFanDuct60Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ForceFanDuct60TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Returns 0 while unset, from the exhaust key.
        /// </summary>
        public static int ExhaustFanDuct60Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ExhaustFanDuct60TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// This setter and the others whose parameter is named fan report "fan" as the argument
        /// name when the component is null.
        /// </summary>
        public static void SetForceFanDuct60Turns(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ForceFanDuct60TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetExhaustFanDuct60Turns(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ExhaustFanDuct60TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ForceFanDuct45Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ForceFanDuct45TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ExhaustFanDuct45Turns(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var number = 0;
            string str = component.CustomFields[ExhaustFanDuct45TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetForceFanDuct45Turns(this IAirComponent component, int number)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (number < 0)
            {
                return;
            }

            component.CustomFields[ForceFanDuct45TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule on the exhaust side.
        /// </summary>
        public static void SetExhaustFanDuct45Turns(this IAirComponent component, int number)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (number < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuct45TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ForceFanDuct30Turns(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ForceFanDuct30TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ExhaustFanDuct30Turns(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ExhaustFanDuct30TurnsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetForceFanDuct30Turns(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ForceFanDuct30TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule on the exhaust side.
        /// </summary>
        public static void SetExhaustFanDuct30Turns(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ExhaustFanDuct30TurnsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ForceFanDuct45Taps(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ForceFanDuct45TapsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ExhaustFanDuct45Taps(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ExhaustFanDuct45TapsField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetForceFanDuct45Taps(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ForceFanDuct45TapsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule on the exhaust side.
        /// </summary>
        public static void SetExhaustFanDuct45Taps(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ExhaustFanDuct45TapsField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ForceFanDuct60Tees(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ForceFanDuct60TeesField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static int ExhaustFanDuct60Tees(this IAirComponent fan)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            var number = 0;
            string str = fan.CustomFields[ExhaustFanDuct60TeesField];
            if (!string.IsNullOrEmpty(str))
            {
                number = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return number;
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetForceFanDuct60Tees(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ForceFanDuct60TeesField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule on the exhaust side.
        /// </summary>
        public static void SetExhaustFanDuct60Tees(this IAirComponent fan, int number)
        {
            if (fan == null)
                throw new ArgumentNullException("fan");

            if (number < 0)
            {
                return;
            }

            fan.CustomFields[ExhaustFanDuct60TeesField] = number.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Undefined integers are cast through unchanged. Unset gives Flexible.
        /// </summary>
        public static DuctTypes ForceFanDuctType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var ty = DuctTypes.Flexible;
            string str = component.CustomFields[ForceFanDuctTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                ty = (DuctTypes)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return ty;
        }

        /// <summary>
        /// Exhaust duct type, with the same Flexible default and unchecked cast as the force side.
        /// </summary>
        public static DuctTypes ExhaustFanDuctType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var ty = DuctTypes.Flexible;
            string str = component.CustomFields[ExhaustFanDuctTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                ty = (DuctTypes)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return ty;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetForceFanDuctType(this IAirComponent component,
            DuctTypes ductType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ForceFanDuctTypeField]
                = ((int)ductType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetExhaustFanDuctType(this IAirComponent component,
            DuctTypes ductType)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanDuctTypeField]
                = ((int)ductType).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Undefined integers are cast through unchanged. Unset gives Average.
        /// </summary>
        public static DuctDeteriorations ForceFanDuctDeterioration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var deterioration = DuctDeteriorations.Average;
            string str = component.CustomFields[ForceFanDuctDeteriorationField];
            if (!string.IsNullOrEmpty(str))
            {
                deterioration = (DuctDeteriorations)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return deterioration;
        }

        /// <summary>
        /// Same Average default as the force side, exhaust key.
        /// </summary>
        public static DuctDeteriorations ExhaustFanDuctDeterioration(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var deterioration = DuctDeteriorations.Average;
            string str = component.CustomFields[ExhaustFanDuctDeteriorationField];
            if (!string.IsNullOrEmpty(str))
            {
                deterioration = (DuctDeteriorations)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return deterioration;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetForceFanDuctDeterioration(this IAirComponent component,
            DuctDeteriorations deterioration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ForceFanDuctDeteriorationField]
                = ((int)deterioration).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetExhaustFanDuctDeterioration(this IAirComponent component,
            DuctDeteriorations deterioration)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanDuctDeteriorationField]
                = ((int)deterioration).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Null when no template is selected or the template cannot be found. The speed comes from
        /// the template, not from ForceFanSpeed.
        /// </summary>
        public static double? ForceFanMaxSpeed(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The stored template id is parsed first. Malformed text throws instead of returning
            // null.
            var templateId = component.ForceFanTemplateId();
            if (!templateId.HasValue)
                return null;

            // One service lookup per call, with no caching.
            var fanTemplate = FanTemplateService.Default.FanTemplate(templateId.Value);
            // The ?. operator turns a missing template into null instead of a
            // NullReferenceException.
            return fanTemplate?.MaxSpeed;
        }

        /// <summary>
        /// Null when there is no exhaust template or it cannot be resolved.
        /// </summary>
        public static double? ExhaustFanMaxSpeed(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Same order as the force side: no stored id returns null before any service call.
            var templateId = component.ExhaustFanTemplateId();
            if (!templateId.HasValue)
                return null;

            var fanTemplate = FanTemplateService.Default.FanTemplate(templateId.Value);
            // Null when the service finds no template for the id.
            return fanTemplate?.MaxSpeed;
        }

        /// <summary>
        /// Guid.Parse throws on malformed text. Only null or empty means "no template".
        /// </summary>
        public static Guid? ForceFanTemplateId(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            Guid? templateId = null;
            string str = component.CustomFields[ForceFanTemplateField];
            if (!string.IsNullOrEmpty(str))
            {
                templateId = Guid.Parse(str);
            }

            return templateId;
        }

        /// <summary>
        /// Returns null when no template id is stored, otherwise whatever
        /// FanTemplateService.Default returns for the id.
        /// </summary>
        public static FanTemplate ForceFanTemplate(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var templateId = component.ForceFanTemplateId();
            if (!templateId.HasValue)
            {
                return null;
            }

            return FanTemplateService.Default.FanTemplate(templateId.Value);
        }

        /// <summary>
        /// Null or empty text gives null. Malformed text throws FormatException.
        /// </summary>
        public static Guid? ExhaustFanTemplateId(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            Guid? templateId = null;
            string str = component.CustomFields[ExhaustFanTemplateField];
            if (!string.IsNullOrEmpty(str))
            {
                templateId = Guid.Parse(str);
            }

            return templateId;
        }

        /// <summary>
        /// Null when no id is stored, otherwise a fresh service lookup.
        /// </summary>
        public static FanTemplate ExhaustFanTemplate(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var templateId = component.ExhaustFanTemplateId();
            if (!templateId.HasValue)
            {
                return null;
            }

            return FanTemplateService.Default.FanTemplate(templateId.Value);
        }

        public static void SetForceFanTemplateId(this IAirComponent component, Guid? templateId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Guid?.ToString() of a null value gives an empty string. An empty string reads back
            // as "no template", so passing null clears the template.
            component.CustomFields[ForceFanTemplateField] = templateId.ToString();
        }

        /// <summary>
        /// Null is stored as "", the same clearing behaviour as the force setter.
        /// </summary>
        public static void SetExhaustFanTemplateId(this IAirComponent component, Guid? templateId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanTemplateField] = templateId.ToString();
        }

        /// <summary>
        /// Null while unset. Malformed text throws FormatException.
        /// </summary>
        public static Guid? ForceFanCurveId(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            Guid? curveId = null;
            string str = component.CustomFields[ForceFanCurveField];
            if (!string.IsNullOrEmpty(str))
            {
                curveId = Guid.Parse(str);
            }

            return curveId;
        }

        /// <summary>
        /// Both the template and the curve id must be set. The curve is resolved through the
        /// template, so a curve id that the current template lacks gives null.
        /// </summary>
        public static FanCurve ForceFanCurve(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The template is checked first, so a malformed curve id is never parsed while no
            // template is selected.
            var template = component.ForceFanTemplate();
            if (template == null)
            {
                return null;
            }

            var curveId = component.ForceFanCurveId();
            if (!curveId.HasValue)
            {
                return null;
            }

            // template.Curve resolves the id within the chosen template. The curve is not looked
            // up anywhere else.
            return template.Curve(curveId.Value);
        }

        /// <summary>
        /// Null while unset. Malformed text throws FormatException.
        /// </summary>
        public static Guid? ExhaustFanCurveId(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            Guid? curveId = null;
            string str = component.CustomFields[ExhaustFanCurveField];
            if (!string.IsNullOrEmpty(str))
            {
                curveId = Guid.Parse(str);
            }

            return curveId;
        }

        public static FanCurve ExhaustFanCurve(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Checked before the curve id, as on the force side.
            var template = component.ExhaustFanTemplate();
            if (template == null)
            {
                return null;
            }

            var curveId = component.ExhaustFanCurveId();
            if (!curveId.HasValue)
            {
                return null;
            }

            // Resolved within the exhaust template only.
            return template.Curve(curveId.Value);
        }

        public static void SetForceFanCurveId(this IAirComponent component, Guid? curveId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // A null curve id is stored as an empty string, which ForceFanCurveId reads back as
            // null.
            component.CustomFields[ForceFanCurveField] = curveId.ToString();
        }

        /// <summary>
        /// Null is stored as "", which ExhaustFanCurveId reads back as null.
        /// </summary>
        public static void SetExhaustFanCurveId(this IAirComponent component, Guid? curveId)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanCurveField] = curveId.ToString();
        }

        /// <summary>
        /// An unset speed reads as 0. That 0 is what the pressure builders pass to
        /// FanWithSpecialSpeedPressure.
        /// </summary>
        public static int ForceFanSpeed(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var speed = 0;
            string str = component.CustomFields[ForceFanSpeedField];
            if (!string.IsNullOrEmpty(str))
            {
                speed = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return speed;
        }

        /// <summary>
        /// Returns 0 while unset. ExhaustFanPressure passes that 0 on as the speed.
        /// </summary>
        public static int ExhaustFanSpeed(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var speed = 0;
            string str = component.CustomFields[ExhaustFanSpeedField];
            if (!string.IsNullOrEmpty(str))
            {
                speed = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return speed;
        }

        /// <summary>
        /// Zero is accepted and matches the unset reading of 0.
        /// </summary>
        public static void SetForceFanSpeed(this IAirComponent component, int speed)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (speed < 0)
            {
                return;
            }

            component.CustomFields[ForceFanSpeedField] = speed.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetExhaustFanSpeed(this IAirComponent component, int speed)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (speed < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanSpeedField] = speed.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives 1. Values read from the field are not rechecked, so a directly written 0
        /// would come through.
        /// </summary>
        public static int ForceFanCount(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var count = 1;
            string str = component.CustomFields[ForceFanCountField];
            if (!string.IsNullOrEmpty(str))
            {
                count = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return count;
        }

        /// <summary>
        /// Returns 1 while unset.
        /// </summary>
        public static int ExhaustFanCount(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var count = 1;
            string str = component.CustomFields[ExhaustFanCountField];
            if (!string.IsNullOrEmpty(str))
            {
                count = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return count;
        }

        /// <summary>
        /// Counts below 1 are ignored. The pressure builders pass this count to the chain wrappers,
        /// so it never reaches them as zero through this setter.
        /// </summary>
        public static void SetForceFanCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 1)
            {
                return;
            }

            component.CustomFields[ForceFanCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Counts below 1 are ignored, keeping the exhaust chain at one fan or more.
        /// </summary>
        public static void SetExhaustFanCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 1)
            {
                return;
            }

            component.CustomFields[ExhaustFanCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Cast without validation. Unset gives Parallel, which the pressure builders wrap in a
        /// parallel chain.
        /// </summary>
        public static FanInstallations ForceFanInstallation(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var installation = FanInstallations.Parallel;
            string str = component.CustomFields[ForceFanInstallationField];
            if (!string.IsNullOrEmpty(str))
            {
                installation = (FanInstallations)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return installation;
        }

        /// <summary>
        /// Unset gives Parallel. The integer is cast without validation.
        /// </summary>
        public static FanInstallations ExhaustFanInstallation(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var installation = FanInstallations.Parallel;
            string str = component.CustomFields[ExhaustFanInstallationField];
            if (!string.IsNullOrEmpty(str))
            {
                installation = (FanInstallations)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return installation;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetForceFanInstallation(this IAirComponent component, FanInstallations installation)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ForceFanInstallationField]
                = ((int)installation).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetExhaustFanInstallation(this IAirComponent component, FanInstallations installation)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanInstallationField]
                = ((int)installation).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Uses the stored curve id. Returns null when the template or curve cannot be resolved,
        /// and otherwise builds through the overload below.
        /// </summary>
        public static FanPressure ForceFanPressure(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var curve = component.ForceFanCurve();
            if (curve == null)
                return null;

            // The overload looks up the template again through the service.
            return component.ForceFanPressure(curve);
        }

        /// <summary>
        /// Builds the fan's pressure model in layers: the bare curve, then speed adaptation, then
        /// the multi-fan arrangement. Each wrapper takes the previous layer, so the order matters.
        /// </summary>
        public static FanPressure ForceFanPressure(this IAirComponent component, FanCurve curve)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (curve == null)
                throw new ArgumentNullException("curve");

            // Resolved here too, because the curve may come from a caller rather than from
            // ForceFanCurve.
            var template = component.ForceFanTemplate();
            if (template == null)
                return null;

            // A curve passed in from outside must belong to the selected template. Otherwise null
            // is returned and no model is built.
            if (template.Curve(curve.Id) == null)
                return null;

            // Engine adaptation
            FanPressure pFan1 = new DetailedFanPressure(component.Id, curve.PressureCurve(),
                curve.Speed, curve.MinQ, curve.MaxQ, Guid.NewGuid());

            // Speed adaptation
            var speed = (double)component.ForceFanSpeed();
            // The cast relies on pFan1 still being the DetailedFanPressure created just above.
            // Moving this after the installation switch would make the cast yield null.
            pFan1 = new FanWithSpecialSpeedPressure(pFan1 as DetailedFanPressure, speed);

            // Installation type
            var count = component.ForceFanCount();
            // Installation values other than Parallel and Sequential leave the speed-adapted
            // single fan unwrapped. The count is then ignored.
            switch (component.ForceFanInstallation())
            {
                case FanInstallations.Parallel:
                    // Example: count 2 in parallel combines two identical speed-adapted fans. The
                    // combining rule itself lives in ParallelFanChainPressure.
                    pFan1 = new ParallelFanChainPressure(pFan1, count);
                    break;
                // Example: count 3 in sequence wraps the speed-adapted fan in a chain of 3. The
                // combining rule belongs to SimpleSequantialFanChainPressure.
                case FanInstallations.Sequential:
                    pFan1 = new SimpleSequantialFanChainPressure(pFan1, count);
                    break;
            }

            // Each call builds a new object graph, and the innermost DetailedFanPressure gets a
            // new Guid from Guid.NewGuid(), so two calls yield models with different ids.
            return pFan1;
        }

        /// <summary>
        /// Exhaust counterpart: null when the exhaust template or curve cannot be resolved.
        /// </summary>
        public static FanPressure ExhaustFanPressure(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var curve = component.ExhaustFanCurve();
            if (curve == null)
                return null;

            // The overload resolves the exhaust template again.
            return component.ExhaustFanPressure(curve);
        }

        /// <summary>
        /// Exhaust twin of ForceFanPressure. It reads the exhaust template, speed, count and
        /// installation fields, and must stay in step with the force version.
        /// </summary>
        public static FanPressure ExhaustFanPressure(this IAirComponent component, FanCurve curve)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (curve == null)
                throw new ArgumentNullException("curve");

            // Without an exhaust template no model is built, even when a curve is passed in.
            var template = component.ExhaustFanTemplate();
            if (template == null)
                return null;

            // A curve that the exhaust template does not contain gives null here.
            if (template.Curve(curve.Id) == null)
                return null;

            // Engine adaptation
            FanPressure pFan1 = new DetailedFanPressure(component.Id, curve.PressureCurve(),
                curve.Speed, curve.MinQ, curve.MaxQ, Guid.NewGuid());

            // Speed adaptation
            var speed = (double)component.ExhaustFanSpeed();
            // The cast depends on pFan1 still being the DetailedFanPressure built above.
            pFan1 = new FanWithSpecialSpeedPressure(pFan1 as DetailedFanPressure, speed);

            // Installation type
            var count = component.ExhaustFanCount();
            // Values other than Parallel and Sequential leave the speed-adapted fan unwrapped and
            // ignore the count.
            switch (component.ExhaustFanInstallation())
            {
                case FanInstallations.Parallel:
                    pFan1 = new ParallelFanChainPressure(pFan1, count);
                    break;
                case FanInstallations.Sequential:
                    pFan1 = new SimpleSequantialFanChainPressure(pFan1, count);
                    break;
            }

            // As on the force side, each call gives a new model with a fresh Guid.
            return pFan1;
        }

        /// <summary>
        /// Returns 1 while unset.
        /// </summary>
        public static double ForceFanDuctLeakageK(this IAirComponent component)
        {
            return FieldValue(component, ForceFanDuctLeakageKField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 1);
        }

        /// <summary>
        /// Factors below 1 are ignored. The default of 1 means no leakage allowance.
        /// </summary>
        public static void SetForceFanDuctLeakageK(this IAirComponent component, double leakageK)
        {
            if (component == null)
                throw new ArgumentNullException("leakageK");

            // Example: 1 and 1.2 are stored, while 0.9 returns here.
            if (leakageK < 1)
            {
                return;
            }

            component.CustomFields[ForceFanDuctLeakageKField] = leakageK.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset, from the exhaust key.
        /// </summary>
        public static double ExhaustFanDuctLeakageK(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanDuctLeakageKField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 1);
        }

        /// <summary>
        /// Same rule as the force duct: only factors of 1 or more are stored.
        /// </summary>
        public static void SetExhaustFanDuctLeakageK(this IAirComponent component, double leakageK)
        {
            if (component == null)
                throw new ArgumentNullException("leakageK");

            if (leakageK < 1)
            {
                return;
            }

            component.CustomFields[ExhaustFanDuctLeakageKField] = leakageK.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ForceFanDutyQ(this IAirComponent component)
        {
            return FieldValue(component, ForceFanDutyQField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ExhaustFanDutyQ(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanDutyQField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 0);
        }

        /// <summary>
        /// Zero is accepted and equals the unset default.
        /// </summary>
        public static void SetForceFanDutyQ(this IAirComponent component, double q)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Zero is stored, and only negatives return.
            if (q < 0)
            {
                return;
            }

            component.CustomFields[ForceFanDutyQField] = q.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same rule on the exhaust side.
        /// </summary>
        public static void SetExhaustFanDutyQ(this IAirComponent component, double q)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (q < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDutyQField] = q.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ForceFanDutyP(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var p = 0.0;
            string str = component.CustomFields[ForceFanDutyPField];
            if (!string.IsNullOrEmpty(str))
            {
                p = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return p;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ExhaustFanDutyP(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var p = 0.0;
            string str = component.CustomFields[ExhaustFanDutyPField];
            if (!string.IsNullOrEmpty(str))
            {
                p = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return p;
        }

        /// <summary>
        /// Zero is accepted and equals the unset default.
        /// </summary>
        public static void SetForceFanDutyP(this IAirComponent component, double pressure)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (pressure < 0)
            {
                return;
            }

            component.CustomFields[ForceFanDutyPField] = pressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetExhaustFanDutyP(this IAirComponent component, double pressure)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (pressure < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanDutyPField] = pressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ForceFanRequiredQ(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var q = 0.0;
            string str = component.CustomFields[ForceFanRequiredQField];
            if (!string.IsNullOrEmpty(str))
            {
                q = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return q;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ExhaustFanRequiredQ(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var q = 0.0;
            string str = component.CustomFields[ExhaustFanRequiredQField];
            if (!string.IsNullOrEmpty(str))
            {
                q = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return q;
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetForceFanRequiredQ(this IAirComponent component, double q)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (q < 0)
            {
                return;
            }

            component.CustomFields[ForceFanRequiredQField] = q.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetExhaustFanRequiredQ(this IAirComponent component, double q)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (q < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanRequiredQField] = q.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ForceFanRequiredP(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var p = 0.0;
            string str = component.CustomFields[ForceFanRequiredPField];
            if (!string.IsNullOrEmpty(str))
            {
                p = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return p;
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double ExhaustFanRequiredP(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var p = 0.0;
            string str = component.CustomFields[ExhaustFanRequiredPField];
            if (!string.IsNullOrEmpty(str))
            {
                p = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return p;
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetForceFanRequiredP(this IAirComponent component, double pressure)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (pressure < 0)
            {
                return;
            }

            component.CustomFields[ForceFanRequiredPField] = pressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Zero is stored and negatives are ignored.
        /// </summary>
        public static void SetExhaustFanRequiredP(this IAirComponent component, double pressure)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (pressure < 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanRequiredPField] = pressure.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The default of 1000 is used while unset. Only positive volumes can be stored.
        /// </summary>
        public static double RibVolume(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double volume = 1000.0;
            string str = component.CustomFields[RibVolumeField];
            if (!string.IsNullOrEmpty(str))
            {
                volume = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return volume;
        }

        public static void SetRibVolume(this IAirComponent component, double volume)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Example: 0 and -10 return here, while 250 is stored.
            if (volume <= 0)
            {
                return;
            }

            component.CustomFields[RibVolumeField] = volume.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives 1500; only positive values are stored.
        /// </summary>
        public static double DutyCycle(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double dutyCycle = 1500.0;
            string str = component.CustomFields[DutyCycleField];
            if (!string.IsNullOrEmpty(str))
            {
                dutyCycle = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return dutyCycle;
        }

        public static void SetDutyCycle(this IAirComponent component, double dutyCycle)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // Zero is refused along with negatives.
            if (dutyCycle <= 0)
            {
                return;
            }

            component.CustomFields[DutyCycleField] = dutyCycle.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives None. Stored integers are cast without validation.
        /// </summary>
        public static WaterContents WaterContent(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var contents = WaterContents.None;
            string str = component.CustomFields[WaterContentField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "2" gives (WaterContents)2, even if no member has that value.
                contents = (WaterContents)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return contents;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetWaterContent(this IAirComponent component, WaterContents contents)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[WaterContentField] = ((int)contents).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 1 while unset.
        /// </summary>
        public static int RigCount(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var count = 1;
            string str = component.CustomFields[RigCountField];
            if (!string.IsNullOrEmpty(str))
            {
                count = int.Parse(str, CultureInfo.InvariantCulture);
            }

            return count;
        }

        /// <summary>
        /// Counts below 1 are ignored.
        /// </summary>
        public static void SetRigCount(this IAirComponent component, int count)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (count < 1)
            {
                return;
            }

            component.CustomFields[RigCountField] = count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Horizontal. The integer is cast without validation.
        /// </summary>
        public static DrillingDirections DrillingDirection(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var direction = DrillingDirections.Horizontal;
            string str = component.CustomFields[DrillingDirectionField];
            if (!string.IsNullOrEmpty(str))
            {
                direction = (DrillingDirections)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return direction;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetDrillingDirection(this IAirComponent component, DrillingDirections direction)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[DrillingDirectionField] = ((int)direction).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 10.0 while unset.
        /// </summary>
        public static double LoadingPerformance(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double performance = 10.0;
            string str = component.CustomFields[LoadingPerformanceField];
            if (!string.IsNullOrEmpty(str))
            {
                performance = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return performance;
        }

        /// <summary>
        /// Zero is accepted; only negatives are ignored.
        /// </summary>
        public static void SetLoadingPerformance(this IAirComponent component, double performance)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (performance < 0)
            {
                return;
            }

            component.CustomFields[LoadingPerformanceField] = performance.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives CoarseGrained. Stored integers are cast without validation.
        /// </summary>
        public static OreGranularity OreGrain(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var grain = OreGranularity.CoarseGrained;
            string str = component.CustomFields[OreGrainField];
            if (!string.IsNullOrEmpty(str))
            {
                // Example: "1" gives (OreGranularity)1, while non-integer text throws.
                grain = (OreGranularity)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return grain;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetOreGrain(this IAirComponent component, OreGranularity grain)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[OreGrainField] = ((int)grain).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Re-registers the component with its section by removing it by Id and adding it back.
        /// Removing first keeps the section from holding two entries with the same Id. Only
        /// VanillaComponent instances are handled; any other component, or one without a section,
        /// is left alone.
        /// </summary>
        public static void SaveProperties(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            // The `as` operator yields null for any other implementation, so such components leave
            // without any section call.
            var compAsAirComponent = component as VanillaComponent;
            if (compAsAirComponent == null)
                return;

            // Removal has to come before the add. Adding first could leave the old instance
            // registered under the same Id.
            component.ParentSection?.RemoveVanillaComponent(component.Id);
            component.ParentSection?.AddVanillaComponent((VanillaComponent)compAsAirComponent);
        }

        /// <summary>
        /// Unset gives HorizontalStope. The integer is cast without validation.
        /// </summary>
        public static BlastingTypes BlastingType(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var type = BlastingTypes.HorizontalStope;
            string str = component.CustomFields[BlastingTypeField];
            if (!string.IsNullOrEmpty(str))
            {
                // Non-integer text throws FormatException, while an empty field keeps
                // HorizontalStope.
                type = (BlastingTypes)int.Parse(str, CultureInfo.InvariantCulture);
            }

            return type;
        }

        /// <summary>
        /// Written as the member's integer.
        /// </summary>
        public static void SetBlastingType(this IAirComponent component, BlastingTypes type)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[BlastingTypeField] = ((int)type).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 0 while unset.
        /// </summary>
        public static double GetDuctLag(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            double lag = 0;
            string str = component.CustomFields[DuctLagField];
            if (!string.IsNullOrEmpty(str))
            {
                lag = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return lag;
        }

        /// <summary>
        /// No range check, so any value, negative included, is stored.
        /// </summary>
        public static void SetDuctLag(this IAirComponent component, double value)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[DuctLagField] = value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 10.0 while unset.
        /// </summary>
        public static double ForceFanStopeFaceToDuctL(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 10.0;
            string str = component.CustomFields[ForceFanStopeFaceToDuctLField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Same 10.0 default, exhaust key.
        /// </summary>
        public static double ExhaustFanStopeFaceToDuctL(this IAirComponent component)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            var length = 10.0;
            string str = component.CustomFields[ExhaustFanStopeFaceToDuctLField];
            if (!string.IsNullOrEmpty(str))
            {
                length = double.Parse(str, CultureInfo.InvariantCulture);
            }

            return length;
        }

        /// <summary>
        /// Only positive distances are stored.
        /// </summary>
        public static void SetForceFanStopeFaceToDuctL(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ForceFanStopeFaceToDuctLField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only positive distances are stored, as on the force side.
        /// </summary>
        public static void SetExhaustFanStopeFaceToDuctL(this IAirComponent component, double length)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (length <= 0)
            {
                return;
            }

            component.CustomFields[ExhaustFanStopeFaceToDuctLField] = length.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Center. The integer is cast without validation.
        /// </summary>
        public static DuctLocations DuctLocation(this IAirComponent component)
        {
            return FieldValue(component, DuctLocationField,
                str => (DuctLocations)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: DuctLocations.Center);
        }

        public static void SetDuctLocation(this IAirComponent component, DuctLocations location)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[DuctLocationField] = ((int)location).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 2500 while unset.
        /// </summary>
        public static double RockDensity(this IAirComponent component)
        {
            return FieldValue(component, RockDensityField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 2500);
        }

        /// <summary>
        /// Only positive densities are stored.
        /// </summary>
        public static void SetRockDensity(this IAirComponent component, double density)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (density <= 0)
            {
                return;
            }

            component.CustomFields[RockDensityField] = density.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 3 while unset.
        /// </summary>
        public static double StopeFaceMovement(this IAirComponent component)
        {
            return FieldValue(component, StopeFaceMovementField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 3);
        }

        /// <summary>
        /// Only positive values are stored.
        /// </summary>
        public static void SetStopeFaceMovement(this IAirComponent component, double movement)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (movement <= 0)
            {
                return;
            }

            component.CustomFields[StopeFaceMovementField] = movement.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives UsualMethod.
        /// </summary>
        public static RaiseConstructionMethods RaiseConstruction(this IAirComponent component)
        {
            return FieldValue(component, RaiseConstructionField,
                str => (RaiseConstructionMethods)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: RaiseConstructionMethods.UsualMethod);
        }

        public static void SetRaiseConstruction(this IAirComponent component, RaiseConstructionMethods method)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[RaiseConstructionField] = ((int)method).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives ForcingAirThroughDuct.
        /// </summary>
        public static RaiseVentMethods RaiseVentMethod(this IAirComponent component)
        {
            return FieldValue(component, RaiseVentMethodField,
                str => (RaiseVentMethods)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: RaiseVentMethods.ForcingAirThroughDuct);
        }

        public static void SetRaiseVentMethod(this IAirComponent component, RaiseVentMethods method)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[RaiseVentMethodField] = ((int)method).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 40 while unset. This key is separate from RibHeight.
        /// </summary>
        public static double Height(this IAirComponent component)
        {
            return FieldValue(component, HeightField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 40);
        }

        /// <summary>
        /// Only positive heights are stored.
        /// </summary>
        public static void SetHeight(this IAirComponent component, double height)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (height <= 0)
            {
                return;
            }

            component.CustomFields[HeightField] = height.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Unset gives Standard.
        /// </summary>
        public static DuctModels ForceFanDuctModel(this IAirComponent component)
        {
            return FieldValue(component, ForceFanDuctModelField,
                str => (DuctModels)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: DuctModels.Standard);
        }

        /// <summary>
        /// Unset gives Standard, from the exhaust key.
        /// </summary>
        public static DuctModels ExhaustFanDuctModel(this IAirComponent component)
        {
            return FieldValue(component, ExhaustFanDuctModelField,
                str => (DuctModels)int.Parse(str, CultureInfo.InvariantCulture),
                defaultValue: DuctModels.Standard);
        }

        public static void SetForceFanDuctModel(this IAirComponent component, DuctModels model)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ForceFanDuctModelField] = ((int)model).ToString(CultureInfo.InvariantCulture);
        }

        public static void SetExhaustFanDuctModel(this IAirComponent component, DuctModels model)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            component.CustomFields[ExhaustFanDuctModelField] = ((int)model).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Returns 480 while unset.
        /// </summary>
        public static double LocalPeriod(this IAirComponent component)
        {
            return FieldValue(component, LocalPeriodField,
                str => double.Parse(str, CultureInfo.InvariantCulture), defaultValue: 480);
        }

        /// <summary>
        /// Only positive periods are stored.
        /// </summary>
        public static void SetLocalPeriod(this IAirComponent component, double period)
        {
            if (component == null)
                throw new ArgumentNullException("component");

            if (period <= 0)
            {
                return;
            }

            component.CustomFields[LocalPeriodField] = period.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Shared reader. When the field is null or empty it returns defaultValue without calling
        /// the converter. Otherwise the converter's result is returned as is, so a malformed stored
        /// string makes Parse throw FormatException instead of falling back to the default.
        /// </summary>
        private static T FieldValue<T>(this IAirComponent component, string FieldName,
            Func<string, T> converter, T defaultValue)
        {
            // Every reader built on this helper reports a null component as
            // ArgumentNullException("component").
            if (component == null)
                throw new ArgumentNullException("component");

            // The default is decided here, before the converter runs. A converter that maps empty
            // text to null therefore never sees empty text.
            T value = defaultValue;
            // FieldName is used as the key exactly as given. A different key text reads a
            // different field and, if that field is unset, returns the default without error.
            string str = component.CustomFields[FieldName];
            if (!string.IsNullOrEmpty(str))
            {
                // The converter's exceptions are not caught, so FormatException or
                // OverflowException from int.Parse or double.Parse reach the caller.
                value = converter.Invoke(str);
            }

            return value;
        }
    }
}

/*
 * Describes which rib parameters an export writes. A template exposes a display name, an order
 * index and one RibExportParams value that packs every chosen parameter into a single 64-bit mask.
 * RibExportCategories separately chooses which workings are exported: all, visible only or
 * selected only. Each parameter owns one bit, so a set is built with | and tested with & or
 * HasFlag. AirTemperature and All are combined members that group existing bits rather than taking
 * new ones.
 */
namespace BRASAREX.SchemaEditor
{
    // Шаблоны данных.
    interface IDataExportTemplate
    {
        string DisplayName { get; }
        double OrderIndex { get; }
        /// <summary>
        /// Holds any mix of RibExportParams bits, with None meaning no parameter is chosen.
        /// HasFlag(AirTemperature) is true only when both the from and to temperature bits are set,
        /// not just one.
        /// </summary>
        RibExportParams ExportedParameters { get; }
    }

    /// <summary>
    /// The numeric values are explicit, so reordering the members does not change stored values.
    /// </summary>
    internal enum RibExportCategories
    {
        /// <summary>
        /// AllRibs is 0, the enum's default value, so a RibExportCategories field left unassigned
        /// reads as AllRibs.
        /// </summary>
        AllRibs = 0,
        VisibleRibsOnly = 1,
        SelectedRibsOnly = 2
    }

    /// <summary>
    /// Values from bit 31 up use 1ul because 1 &lt;&lt; 31 on an int is negative and would widen
    /// wrongly into this ulong enum.
    /// </summary>
    [System.Flags]
    internal enum RibExportParams : ulong
    {
        /// <summary>
        /// None is 0, so x.HasFlag(None) is true for every x; test for an empty set with == None
        /// instead.
        /// </summary>
        None                        = 0,
        /// <summary>
        /// Bits are assigned from 0 upward in declaration order, each member a distinct power of
        /// two; for example, Name | Length is 1 + 2 = 3.
        /// </summary>
        Name                        = 1 << 0,
        Length                      = 1 << 1,
        CrossSectionArea            = 1 << 2,
        ModelQ                      = 1 << 3,
        ConcentrationCo2Station     = 1 << 4,
        FullModelDeltaP             = 1 << 5,
        MethaneConcentration        = 1 << 6,
        OwnResistance               = 1 << 7,
        MeasuredPressureDrop        = 1 << 8,
        CarbonMonoxideConcentration = 1 << 9,
        ModelQDeviation             = 1 << 10,
        FullResistance              = 1 << 11,
        RibItemsResistance          = 1 << 12,
        ModelAirVelocity            = 1 << 13,
        Number                      = 1 << 14,
        RibItemsDeltaP              = 1 << 15,
        ConcentrationCh4Station     = 1 << 16,
        MeasuredQ                   = 1 << 17,
        ConcentrationCoStation      = 1 << 18,
        MaxAirVelocity              = 1 << 19,
        MinAirVelocity              = 1 << 20,
        AlphaFactor                 = 1 << 21,
        VentWindowArea              = 1 << 22,
        FromAirTemperature          = 1 << 23,
        ToAirTemperature            = 1 << 24,
        /// <summary>
        /// Combined value: selecting it exports both the from and to temperature.
        /// </summary>
        AirTemperature              = FromAirTemperature | ToAirTemperature,
        /// <summary>
        /// GuaranteedQ takes bit 25 straight after ToAirTemperature because AirTemperature reuses
        /// bits 23 and 24 (8388608 + 16777216 = 25165824) instead of taking a bit of its own.
        /// </summary>
        GuaranteedQ                 = 1 << 25,
        FlowRateStation             = 1 << 26,
        SpeedStation                = 1 << 27,
        SectionalAreaStation        = 1 << 28,
        AirHumidityStation          = 1 << 29,
        /// <summary>
        /// Bit 30 is the last shift done on int: 1 &lt;&lt; 30 is 1073741824, still positive, so it
        /// widens to the same ulong value.
        /// </summary>
        ConcentrationH2sStation     = 1 << 30,
        ConcentrationNoStation      = 1ul << 31,
        ConcentrationNo2Station     = 1ul << 32,
        ConcentrationNoxStation     = 1ul << 33,
        ConcentrationO2Station      = 1ul << 34,
        ConcentrationSo2Station     = 1ul << 35,
        AngleOfInclination          = 1ul << 36,
        RibPerimeter                = 1ul << 37,
        PipePressureNatural         = 1ul << 38,
        PipeDeltaPressure           = 1ul << 39,
        PipeWaterFlow               = 1ul << 40,
        PipeWaterVelocity           = 1ul << 41,
        PipeDiameters               = 1ul << 42,
        RibVolume                   = 1ul << 43,
        FromNode                    = 1ul << 44,
        ToNode                      = 1ul << 45,
        /// <summary>
        /// NodesNumbers is its own bit 46, not FromNode | ToNode, so setting it leaves bits 44 and
        /// 45 clear.
        /// </summary>
        NodesNumbers                = 1ul << 46,
        StationNumber               = 1ul << 47,
        FrostbiteIndex              = 1ul << 48,
        FrostbiteRisks              = 1ul << 49,
        AirOverturningDeltaP        = 1ul << 50,
        /// <summary>
        /// Bit 51 is the highest in use, leaving bits 52 to 63 free. All spans bits 0 to 51 except
        /// 44 and 45, so All.HasFlag(FromNode) and All.HasFlag(ToNode) are both false.
        /// </summary>
        HydrogenConcentration       = 1ul << 51,

        /// <summary>
        /// Every parameter the export form offers; FromNode and ToNode are the two columns of
        /// NodesNumbers.
        /// </summary>
        All                         = Name | 
            Length | 
            CrossSectionArea | 
            ModelQ | 
            ConcentrationCo2Station | 
            FullModelDeltaP | 
            MethaneConcentration | 
            OwnResistance | 
            MeasuredPressureDrop | 
            CarbonMonoxideConcentration | 
            ModelQDeviation | 
            FullResistance | 
            RibItemsResistance | 
            ModelAirVelocity | 
            Number | 
            RibItemsDeltaP | 
            ConcentrationCh4Station | 
            MeasuredQ | 
            ConcentrationCoStation | 
            MaxAirVelocity | 
            MinAirVelocity | 
            AlphaFactor | 
            VentWindowArea | 
            AirTemperature | 
            GuaranteedQ | 
            FlowRateStation | 
            SpeedStation | 
            SectionalAreaStation | 
            AirHumidityStation | 
            ConcentrationH2sStation | 
            ConcentrationNoxStation | 
            ConcentrationO2Station | 
            ConcentrationSo2Station | 
            ConcentrationNoStation | 
            ConcentrationNo2Station | 
            AngleOfInclination | 
            RibPerimeter | 
            PipePressureNatural | 
            PipeDeltaPressure | 
            PipeWaterFlow | 
            PipeWaterVelocity | 
            PipeDiameters | 
            RibVolume | 
            NodesNumbers | 
            StationNumber | 
            FrostbiteIndex | 
            FrostbiteRisks | 
            AirOverturningDeltaP | 
            HydrogenConcentration
    }
}

/*
 * Defines rib export options: which ribs to include, which per-rib values to export as combinable
 * bit flags, and a separate set of flow-rate properties.
 */
using System;

namespace BRASAREX.AirflowCalculation
{
	internal enum RibExportCategories
	{
		AllRibs,
		VisibleRibsOnly,
		SelectedRibsOnly
	}

	[Flags]
	internal enum RibExportParams
	{
		None = 0,
		Name = 1,
		Length = 2,
		CrossSectionArea = 4,
		ModelQ = 8,
		FullModelDeltaP = 32,
		OwnResistance = 0x80,
		MeasuredPressureDrop = 0x100,
		ModelQDeviation = 0x400,
		FullResistance = 0x800,
		RibItemsResistance = 0x1000,
		ModelAirVelocity = 0x2000,
		Number = 0x4000,
		RibItemsDeltaP = 0x8000,
		MeasuredQ = 0x20000,
		MaxAirVelocity = 0x80000,
		MinAirVelocity = 0x100000,
		AlphaFactor = 0x200000,
		VentWindowArea = 0x400000,
		FromAirTemperature = 0x800000,
		ToAirTemperature = 0x1000000,
		GuaranteedQ = 0x2000000,
		/// <summary>
		/// Equals FromAirTemperature | ToAirTemperature (0x800000 + 0x1000000), so this one value
		/// sets both temperature bits.
		/// </summary>
		AirTemperature = 0x1800000,
		FlowRateStation = 0x4000000,
		SpeedStation = 0x8000000,
		SectionalAreaStation = 0x10000000,
		AirHumidityStation = 0x20000000,
		ConcentrationCh4Station = 0x10000,
		ConcentrationCoStation = 0x40000,
		ConcentrationCo2Station = 0x10,
		ConcentrationH2sStation = 0x40000000,
		ConcentrationNoxStation = 0x40,
		ConcentrationO2Station = 0x200,
		/// <summary>
		/// Bit 31 is beyond int's positive range, so the literal is cast unchecked to the negative
		/// int with only that bit set.
		/// </summary>
		ConcentrationSo2Station = unchecked((int)0x80000000),
		/// <summary>
		/// Every bit from 0 through 31.
		/// </summary>
		All = ~0
	}

	internal enum QProperties
	{
		Recirculation,
		UsedAir,
		Resource
	}
}

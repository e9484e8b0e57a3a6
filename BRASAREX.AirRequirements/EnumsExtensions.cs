/*
 * Declares the option sets that the air requirement calculations switch on, each a plain enum
 * whose members take values from 0 in declared order, with CoefficientLakeTypes stored as a byte
 * and all others as int.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.AirRequirements
{
	/// <summary>
	/// Enum members are compared by value, so reordering or inserting members changes any stored
	/// numeric values.
	/// </summary>
	internal enum SealDefinitionTypes { ByDeltaP, ByQ }
	/// <summary>
	/// Mining machine.
	/// </summary>
	internal enum CutterTypes { Disk, Drum } //Добычной комбайн
	/// <summary>
	/// How the free air jet is set up.
	/// </summary>
	internal enum FlowTypes  // Способ организации свободной струи воздуха
	{
		/// <summary>
		/// Restricted is 0, so a FlowTypes field that is never assigned reads as Restricted.
		/// </summary>
		Restricted, Free, Mixed
	}
	internal enum BlastingMethods
	{
		ExternalCharge, BlastholeWithoutWaterTamping, BlastholeWithWaterTamping
	}
	/// <summary>
	/// Public, unlike most enums here, so it can appear in public signatures; HorizontalStope is 0
	/// and TreatmentRib is 6.
	/// </summary>
	public enum BlastingTypes
	{
		HorizontalStope, RaiseStope, FrontOreDischarge, SecondaryBreakage, Camera, ThroughAirway, TreatmentRib
	}	
	internal enum CameraTypes
	{
		LongwallFace, ElongatedCamera
	}
	/// <summary>
	/// Backed by byte, so at most 256 members fit.
	/// </summary>
	public enum CoefficientLakeTypes : byte
	{
		/// <summary>
		/// OnProjectData is 0, AerialShooting 1 and OnModel 2; casting any other byte to this type
		/// still compiles and gives an unnamed value.
		/// </summary>
		OnProjectData, AerialShooting, OnModel
	}
	public enum CoefficientUnevennessTypes
	{ 
		ForOne, ForTwo, ThreeOrMore
	}
	internal enum ConsumerLocations
	{
		CurrentSection,	ChildSections
	}
	internal enum ContactSurfaces
	{
		Top, TopAndOneSide, TopAndSeveralSides
	}
	public enum CrossSectionTypes
	{
		Arch, Square, Rectangle, Circle, ArchedRound
	}
	/// <summary>
	/// Engine calculations throw ArgumentOutOfRangeException for any value other than these two.
	/// </summary>
	internal enum DefinitionTypes { Design, Measurement, FuelConsumption }
	internal enum DrillingDirections
	{
		Horizontal, Up, Down
	}
	internal enum DuctLocations { Center, Corner }
	internal enum DuctTypes
	{
		Flexible, Rigid, Hole
	}
	internal enum DuctDeteriorations
	{
		/// <summary>
		/// None is 0, so a default DuctDeteriorations value means no deterioration.
		/// </summary>
		None, Average, Strong
	}
	internal enum DuctModels
	{
		Standard, Ventiflex
	}
	internal enum ElectrodeTypes
	{
		/// <summary>
		/// Other is 0, so an unset electrode type reads as Other rather than as a named electrode.
		/// </summary>
		Other, CM6, OZN300, NR70, OMA2, ANO1, ANO3, ANO4, OZS3, OZS6, UONI1345, ZM7
	}
	internal enum EngineTypes { Diesel, Gasoline }
	internal enum FanCalcMethods { ByDutyPoint, ByRequiredQ }
	internal enum FanInstallations { Parallel, Sequential }
	internal enum FreeFlowTypes
	{
		/// <summary>
		/// Ten members, from RoundDuct04 at 0 to ByPassingFlow at 9.
		/// </summary>
		RoundDuct04, RoundDuct0506,	RoundDuct08, RoundRib5, RoundRib79, RoundRib12, FlatRib2, FlatRib25, FlatRib3035, ByPassingFlow
	}
	internal enum GasWeldingTypes { Acetylene, Kerosene }
	internal enum MinerTypes { Flank, Frontal, Longwall }
	internal enum OreBreakings
	{
		FanShaped, SmallBlastholes
	}
	internal enum OreGranularity { CoarseGrained, FineGrained, Gravel }
	internal enum RaiseConstructionMethods
	{
		UsualMethod, OldDrillingRig, ModernDrillingRig, Manual, Ross, Rigid, Krigh, KvarnerRigidSupport, WithWindingEngine
	}
	internal enum RaiseVentMethods
	{
		ForcingAirThroughDuct, ExhaustingAirThroughHole, AirWaterMixture
	}
	internal enum RibTypes
	{
		Stope, Heading, PermanentAirway, FlatRib, Pipe
	}
	internal enum SealTypes { Airlock, Crossing }
	internal enum SealWallTypes
	{
		Stopping, SingleLeafDoor, DoubleLeafDoor
	}
	internal enum SealWallSurfaces
	{
		None, Polyurethane
	}
	internal enum ServiceCameraTypes
	{
		ExplosivesDepot, StorageOfFuelsAndLubricants, MachineShop, Garage, ElectricMachinesCamera, PowerChamber, AssemblyGallery
	}
	internal enum StopeVentMethods
	{
		Force, Exhaust, Combined
	}
	internal enum Stretchings { Strong, Weak }
	/// <summary>
	/// None is 0 and the default, and Cast is 7.
	/// </summary>
	internal enum WaterContents { None, Irrigation, Strong, Wet, MediumWet, Dry, Dusting, Cast }
	public enum RecirculationTypes { Factor, Quantity, Percentage }
	public enum SafetyFactorTypes { Laying, Open, ExitSurface }
	internal enum AirTypes { Fresh, UsedAsFresh }
	public enum MineSectionTypes
	{
		/// <summary>
		/// Unknown is 0, so it is the value of any MineSectionTypes field or array element that is
		/// never assigned.
		/// </summary>
		Unknown, WorkArea, Camera, Block, Panel, Wing, Level, Mine, Longwall, Supported, Site, MainFanUnit, Direction, Workplace, ActiveRib, VirtualMainAirway, VirtualWing
	}
	internal enum MineTypes { Ore, RockSalt, Other }
	internal enum MiningMethods
	{
		Room, RoomAndPillar, Longwall, LevelCaving, SublevelCaving, PillarExtraction
	}
}

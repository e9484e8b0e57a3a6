/*
 * Declares the internal contracts of the air-requirement calculation: factors, calculation
 * methods, component types and components (all identified by Guid), plus hooks for duct and
 * section-level calculations. IAirCalculationService is the catalogue that looks these up by Guid
 * and holds the selected MethodId and FanCalcMethod. Each IAirComponentCalculation uses
 * IsApplicable to decide whether it handles a component, then turns that component, within a
 * MineSection, into an AirConsumption.
 */
using System;
using System.Collections.Generic;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
    internal interface IAirCalculationFactor
	{
		Guid Id { get; }
		string Name { get; }
		string ShortName { get; }
		double OrderIndex { get; }
		bool AllowsRecirculation { get; }
	}

	internal enum AirCalculations
	{
		Summation,
		Maximum,
		MaximumOnSection
	}

	internal interface IAirCalculationMethod
	{
		Guid Id { get; }
		string Name { get; }
		double OrderIndex { get; }
		/// <summary>
		/// Takes the number of levels and whether vent doors exist, so one method can return
		/// different factors for different mine layouts.
		/// </summary>
		double VariationFactor( int levelCount, bool hasVentDoors );

        IEnumerable<SealWallTemplate> SealWallTemplates { get; }
		double SealSurfacePermeability( SealWallTypes wallType, SealWallSurfaces surface );

		IEnumerable<Guid> SupressedPropsSectionIds { get; }
		IEnumerable<Guid> SupressedConsumerTypeIds { get; }

		bool ShowEnginesExhaustPanel { get; }

		AirCalculations EngineCalculation { get; }

		IReadOnlyCollection<HierarchySitesRuleModel> HierarchySitesRule { get; }
	}

	internal interface IAirComponentPropsSection : IVisualObjectPropertiesSection
	{
		bool IsApplicable( IAirComponent component );
		void Initialize( IAirComponent component, System.Windows.Window ownerWindow );
	}

	internal interface IAirComponentType
	{
		Guid Id { get; }
		string Name { get; }
		System.Windows.Media.ImageSource Icon { get; }
		double CalculationOrderIndex { get; }
		AirCalculations CalculationMethod { get; }
	}

	internal interface IAirComponent : IObjectWithCustomFields
	{
		Guid Id { get; }
		Guid TypeId { get; }
		string DisplayName { get; }
		System.Windows.Media.ImageSource IconSource { get; }
		bool PlacedOnSchema { get; }

		MineSection ParentSection { get; }
	}

	internal interface IAirCalculationService
	{
		IEnumerable<IAirCalculationFactor> Factors { get; }
		IAirCalculationFactor Factor( Guid factorId );

		/// <summary>
		/// Settable at runtime. The Dalnora component calculations compare
		/// AirService.Default.MethodId with DalnoraMethod.IdValue inside IsApplicable, so changing
		/// it changes which calculations accept a component.
		/// </summary>
		Guid MethodId { get; set; }
		IEnumerable<IAirCalculationMethod> Methods { get; }
		IAirCalculationMethod Method( Guid methodId );
		IAirCalculationMethod Method();

        IEnumerable<IDuctCalculationMethod> DuctMethods { get; }
        IDuctCalculationMethod DuctMethod( Guid methodId );
        IDuctCalculationMethod DuctMethod();

		IEnumerable<VentMode> VentModes { get; }
		void AddVentMode( VentMode mode );
		void RemoveVentMode( Guid modeId );

		IEnumerable<IAirComponentType> ComponentTypes { get; }
		IAirComponentType ComponentType( Guid typeId );

		IEnumerable<IAirComponentCalculation> ComponentCalculations { get; }

		FanCalcMethods FanCalcMethod { get; set; }
	}

	/// <summary>
	/// The Dalnora implementations return true only for one component TypeId and only while the
	/// Dalnora method is selected. Their Calculate throws ArgumentNullException on a null component
	/// or section.
	/// </summary>
	internal interface IAirComponentCalculation
	{
        bool IsApplicable(IAirComponent component);
        double Priority { get; }
        AirConsumption Calculate(IAirComponent component, MineSection section);
    }

	internal interface IDuctCalculationMethod
    {
        Guid Id { get; }

        bool IsApplicable { get; }

        int Priority { get; }

        double FanQFactor( IAirComponent component, bool isForceFan );

        /// <summary>
        /// Receives the required airflow as well as the component, so leakage can depend on the
        /// demand being delivered.
        /// </summary>
        double LeakageFactor( IAirComponent component, bool isForceFan, double requiredQ );

        double Resistance( IAirComponent component, bool isForceFan );

        IDuctPropertiesSection CreatePropsUI();
    }

    internal interface IDuctPropertiesSection
    {
        void Initialiaze( IEnumerable<IAirComponent> components, bool isForceFan);

        event EventHandler PropsChanged;

        void Save();
    }

	internal interface IMineSectionExtraCalculation
	{
		bool IsApplicable();
		AirConsumption Calculate( MineSection section );
	}
}

/*
 * Computes the methane-driven air demand of one component by one of three routes, chosen from the
 * component's debit setting: project data, gas-air shooting results, or drilling and blasting.
 * Project data and drilling both need a gas reservoir value and an irregularity coefficient. These
 * come either from user measurements or from two per-layer-type tables filled in the constructor.
 * Every route ends the same way: a volume is multiplied by 100, divided by MaxCh4Concentration and
 * by 60, and stored as the CH4Factor value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using BRASAREX.WelmeRen.Common;
using BRASAREX.WelmeRen.Common.Annotations;

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora.Components
{
	/// <summary>
	/// Air demand for methane released by one component, under the method identified by
	/// DalnoraMethod. The result holds one CH4Factor value per minute.
	/// </summary>
	internal sealed class DalnoraCH4Calculation : IAirComponentCalculation
	{
		/// <summary>
		/// Fixed at 1, the same as the other Dalnora component calculations.
		/// </summary>
		public double Priority => 1;

		/// <summary>
		/// Combined with the 100 multiplier, every route stores 200 times its gas volume before the
		/// division by 60.
		/// </summary>
		private readonly double MaxCh4Concentration = 0.5;

		/// <summary>
		/// Both tables are keyed by the runtime type of the layer object and hold entries for the
		/// same seven layer types. A layer type missing here makes the default-branch lookup throw
		/// KeyNotFoundException.
		/// </summary>
		readonly IDictionary<Type, double> _mineLayerTypeGasReservoirs = new Dictionary<Type, double>();
		readonly IDictionary<Type, double> _mineLayerTypeCoefficientIrregularity = new Dictionary<Type, double>();

		public DalnoraCH4Calculation()
		{
			_mineLayerTypeGasReservoirs.Add( typeof(ABCH4Layer), 1.56 );
			_mineLayerTypeGasReservoirs.Add( typeof(BcCH4Layer), 1.86 );
			_mineLayerTypeGasReservoirs.Add( typeof(BkCH4Layer), 1.80 );
			_mineLayerTypeGasReservoirs.Add( typeof(BVCH4Layer), 1.86 );
			_mineLayerTypeGasReservoirs.Add( typeof(KR1CH4Layer), 1.65 );
			_mineLayerTypeGasReservoirs.Add( typeof(KR2CH4Layer), 1.62 );
			_mineLayerTypeGasReservoirs.Add( typeof(KR3CH4Layer), 1.65 );

			_mineLayerTypeCoefficientIrregularity.Add( typeof(ABCH4Layer), 0.1 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(BcCH4Layer), 0.11 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(BkCH4Layer), 0.95 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(BVCH4Layer), 0.11 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(KR1CH4Layer), 0.1 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(KR2CH4Layer), 0.07 );
			_mineLayerTypeCoefficientIrregularity.Add( typeof(KR3CH4Layer), 0.06 );
		}
		
		public bool IsApplicable( IAirComponent component )
		{
			// This applies only while the service-wide method is the one identified by
			// DalnoraMethod. Switching AirService.Default.MethodId turns off all the calculations
			// in this folder.
			return component.TypeId == CH4Emission.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
		}

		public AirConsumption Calculate( IAirComponent component, MineSection section )
		{
			if ( component == null ) throw new ArgumentNullException( nameof(component) );
			if ( section == null ) throw new ArgumentNullException( nameof(section) );
			
			var consumption = new AirConsumption();

			// A debit setting that matches none of the three cases, null included, leaves the
			// consumption empty rather than throwing.
			switch ( AirComponentProps.GetCh4DebitDalnora(component) )
			{
				case AccordingToProjectDataCh4Debit _:
					AccordingToProjectDataCalculate( consumption, component );
					break;

				case AccordingToTheResultsOfGasAirShootingCh4Debit _:
					AccordingToTheResultsOfGasAirShootingCalculate( consumption, component );
					break;

				case WhenDrillingAndBlastingCh4Debit _:
					WhenDrillingAndBlastingCalculate( consumption, component );
					break;
			}			

			return consumption;
		}

		private void AccordingToTheResultsOfGasAirShootingCalculate( [NotNull] AirConsumption airConsumption, [BRASAREX.WelmeRen.Common.Annotations.NotNull] IAirComponent component )
		{
			if ( airConsumption == null ) throw new ArgumentNullException( nameof(airConsumption) );
			if ( component == null ) throw new ArgumentNullException( nameof(component) );

			double gasContent = AirComponentProps.GetGasContentCH4Dalnora( component );
			double performance = AirComponentProps.GetPerformanceCh4Dalnora( component );

			// Example: gas content 2 and performance 3 give volume 6, then 100 * 6 / 0.5 = 1200,
			// stored as 20.
			double volume = gasContent * performance;
			double temporaryCreationVolume = 100 * volume / MaxCh4Concentration;
			airConsumption.SetFactorQ( CH4Factor.IdValue, temporaryCreationVolume / 60 );
		}
		
		private void AccordingToProjectDataCalculate( [NotNull] AirConsumption airConsumption, [NotNull] IAirComponent component )
		{
			if ( airConsumption == null ) throw new ArgumentNullException( nameof(airConsumption) );
			if ( component == null ) throw new ArgumentNullException( nameof(component) );

			 double performance = AirComponentProps.GetPerformanceCh4Dalnora( component );

			 var ch4Layer = AirComponentProps.GetCh4LayerDalnora( component );

			 double gasReservoirs, coefficientIrregularity;
			 // ByMeasurementsCH4Layer takes both values from the component; any other layer reads
			 // the tables. A null layer also falls to the default branch, where GetType throws.
			 switch ( ch4Layer )
			 {
				 case ByMeasurementsCH4Layer _:
					 gasReservoirs = AirComponentProps.GetGasReservoirsCH4Dalnora( component );
					 coefficientIrregularity = AirComponentProps.GetCoefficientIrregularityCh4Dalnora( component );
					 break;
					 
				 default:
					 gasReservoirs = _mineLayerTypeGasReservoirs[ ch4Layer.GetType() ];
					 coefficientIrregularity = _mineLayerTypeCoefficientIrregularity[ ch4Layer.GetType() ];
					 break;
			 }

			 double windingStage = 1;

			 // Example with ABCH4Layer and performance 10: 1.56 * 0.1 * 1 * 10 = 1.56, then 100 *
			 // 1.56 / 0.5 = 312, stored as 5.2.
			 double volume = gasReservoirs * coefficientIrregularity * windingStage * performance;
			 double temporaryCreationVolume = 100 * volume / MaxCh4Concentration;
			 airConsumption.SetFactorQ( CH4Factor.IdValue, temporaryCreationVolume / 60 );
		}

		private void WhenDrillingAndBlastingCalculate( AirConsumption airConsumption, IAirComponent component )
		{
			if ( airConsumption == null ) throw new ArgumentNullException( nameof(airConsumption) );
			if ( component == null ) throw new ArgumentNullException( nameof(component) );

			double repulsedVolume = AirComponentProps.GetRepulsedVolumeCH4Dalnora( component );
			var ch4Layer = AirComponentProps.GetCh4LayerDalnora( component );

			double volumeWeight;
			var ch4VolumeWeight = AirComponentProps.GetCH4VolumeWeightDalnora( component );
			int quartz;
			// Only carnallite ore gets 50; every other choice, ActualVolumeWeight included, gets
			// 30. This switch is independent of the next one, which picks the weight itself.
			switch ( ch4VolumeWeight )
			{
				case VolumeWeight.CarnalliteOreVolumeWeight _:
					quartz = 50;
					break;

				default:
					quartz = 30; 
					break;
			}

			// The three named ores use fixed reciprocal weights, and ActualVolumeWeight reads the
			// component's own value. Any other value throws InvalidEnumArgumentException.
			switch ( ch4VolumeWeight )
			{
				case VolumeWeight.ActualVolumeWeight _:
					volumeWeight = AirComponentProps.GetVolumeWeightCH4Dalnora( component );
					break;

				case VolumeWeight.CarnalliteOreVolumeWeight _:
					volumeWeight = 1.0d / 1.78;
					break;

				case VolumeWeight.GalliteOreVolumeWeight _:
					volumeWeight = 1.0d / 2.2;
					break;

				case VolumeWeight.SylviniteOreVolumeWeight _:
					volumeWeight = 1.0d / 2.09;
					break;

				default:
					throw new InvalidEnumArgumentException();
			}

			double gasReservoirs, coefficientIrregularity;
			// Same measured-or-table choice as in the project-data route, with the same failure on
			// an unknown or null layer.
			switch ( ch4Layer )
			{
				case ByMeasurementsCH4Layer _:
					gasReservoirs = AirComponentProps.GetGasReservoirsCH4Dalnora( component );
					coefficientIrregularity = AirComponentProps.GetCoefficientIrregularityCh4Dalnora( component );
					break;

				default:
					gasReservoirs = _mineLayerTypeGasReservoirs[ ch4Layer.GetType() ];
					coefficientIrregularity = _mineLayerTypeCoefficientIrregularity[ ch4Layer.GetType() ];
					break;
			}

			double methaneRelease = 0.60;

			// Example with carnallite ore, ABCH4Layer and repulsed volume 100: 1.56 * 0.1 * 0.60 *
			// 100 = 9.36. Divided by 50 / 1.78 ≈ 28.09 this gives ≈ 0.333, then ×200 ≈ 66.6,
			// stored as ≈ 1.11. An actual volume weight of 0 makes the divisor 0.
			double ch4Weight = gasReservoirs * coefficientIrregularity * methaneRelease * repulsedVolume / ( quartz * volumeWeight );

			double volume = 100 * ch4Weight / MaxCh4Concentration;
			airConsumption.SetFactorQ( CH4Factor.IdValue, volume / 60 );
		}		
	}
}

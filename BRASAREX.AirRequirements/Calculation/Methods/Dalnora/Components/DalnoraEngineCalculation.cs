/*
 * Computes a diesel engine's air demand for CO and NOx, and for O2 when the initial oxygen figure
 * is above 20. It then applies a share set by how many engines the section holds. CO and NOx come
 * either from design specific emissions and engine power or from measured concentrations and
 * cylinder throughput, with limits and densities read from EVDATOEngineCalculation.
 */
using System;
using System.Linq;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora.Components
{
	internal sealed class DalnoraEngineCalculation : IAirComponentCalculation
	{
		public double Priority => 1;

		public bool IsApplicable( IAirComponent component )
		{
			return component.TypeId == Engine.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
		}

		public AirConsumption Calculate( IAirComponent component, MineSection section )
		{
			if ( component == null ) throw new ArgumentNullException( nameof( component ) );
			if ( section == null ) throw new ArgumentNullException( nameof( section ) );

			var consumption = new AirConsumption();

			double fraction;

			// Counted from the section's component list: 1 engine keeps 1.0, 2 engines give 0.9
			// each, 3 or more give 0.85 each, and 0 sets the fraction to 0.
			int sectionEnginesCount = MineSectionProps.Components( section ).Count( c => c.TypeId == Engine.IdValue );
            
			if ( sectionEnginesCount == 1 ) fraction = 1.0;
			else if ( sectionEnginesCount == 2 ) fraction = 0.9;
			else fraction = sectionEnginesCount > 2 ? 0.85 : 0;

			double enginePower = AirComponentProps.EnginePower( component, 95 );

			switch ( AirComponentProps.DefinitionType( component ) )
			{
				case DefinitionTypes.Design:
					double specificCO = AirComponentProps.COSpecificEmission( component );
					double specificNOX = AirComponentProps.NOxSpecificEmission( component );

					// Design case: the CO and NOx limits and gas densities are shared with
					// PrineRiaEngineCalculation, so changing them there changes these results too.
					double tempCO = 1.7 * specificCO * enginePower / ( EVDATOEngineCalculation.COThreshold * EVDATOEngineCalculation.CODensity );
					double tempNOX = 1.7 * specificNOX * enginePower / ( EVDATOEngineCalculation.NOxThreshold * EVDATOEngineCalculation.NOxDensity );

					consumption.SetFactorQ( COFactor.IdValue, tempCO/60 );
					consumption.SetFactorQ( NOxFactor.IdValue, tempNOX/60 );
					break;

				case DefinitionTypes.Measurement:
					double concCO = AirComponentProps.COConcentration( component );
					double concNOx = AirComponentProps.NOxConcentration( component );

                    double volumeOfCylinders = AirComponentProps.VolumeOfCylinders( component );
                    double rotationSpeed = AirComponentProps.RotationSpeed( component );

					// Half of cylinder volume times rotation speed. With a scrubber it is scaled
					// by the square root of the area ratio: mixing chamber 0.4 and exhaust pipe
					// 0.1 give sqrt(4) = 2, doubling it.
					double result = volumeOfCylinders * rotationSpeed / 2;
					if ( AirComponentProps.HasScrubber( component ) )
					{
						double mixingChamberArea = AirComponentProps.MixingChamberArea( component );
					double exhaustPipeArea = AirComponentProps.ExhaustPipeArea( component );
						result *= Math.Sqrt( mixingChamberArea / exhaustPipeArea );
					}

					tempCO = concCO / EVDATOEngineCalculation.COThreshold * result;
					tempNOX = concNOx / EVDATOEngineCalculation.NOxThreshold * result;

					consumption.SetFactorQ( COFactor.IdValue, tempCO/60 );
					consumption.SetFactorQ( NOxFactor.IdValue, tempNOX/60 );
					break;

				default:
					// Any definition type other than Design or Measurement throws.
					throw new ArgumentOutOfRangeException();
			}
            
			double fuelConsumption = AirComponentProps.FuelConsumption( component );
			double initialO2C = AirComponentProps.InitialO2C( component );

			// At or below 20 the O2 factor is not set, which also keeps the denominator initialO2C
			// - 20 from reaching zero or going negative.
			if ( initialO2C > 20 )
			{
				double tempO2 = 302.82 * enginePower * fuelConsumption / ( 60 * EVDATOEngineCalculation.AirDensity * ( initialO2C - 20 ));
				consumption.SetFactorQ( O2Factor.IdValue, tempO2/60 );
			}

			// Called only after all factors, O2 included, have been set, so the engine-count
			// fraction receives the complete consumption.
			consumption = consumption.Fraction( fraction );

			return consumption;
		}
	}
}

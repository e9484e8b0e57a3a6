/*
 * Computes the hydrogen sulphide air demand as gas content times performance, multiplied by 100,
 * divided by MaxH2SConcentration and by 60, and stored as the H2SFactor value.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora.Components
{
	internal sealed class DalnoraH2SCalculation : IAirComponentCalculation
	{
		public double Priority => 1;

		readonly double MaxH2SConcentration = 0.00071;
		
		public bool IsApplicable( IAirComponent component )
		{
			return component.TypeId == H2SEmission.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
		}
		
		public AirConsumption Calculate( IAirComponent component, MineSection section )
		{
			if ( component == null ) throw new ArgumentNullException( nameof( component ) );
			if ( section == null ) throw new ArgumentNullException( nameof( section ) );
			
			var consumption = new AirConsumption();

			double gasContent = AirComponentProps.GetGasContentH2SDalnora( component );
			double performance = AirComponentProps.GetPerformanceH2SDalnora( component );

			double volume = gasContent * performance;
			// Example: gas content 0.001 and performance 10 give 0.01, then 100 * 0.01 / 0.00071 ≈
			// 1408.5, stored as ≈ 23.5.
			double temporaryCreationVolume = 100 * volume / MaxH2SConcentration;
			consumption.SetFactorQ( H2SFactor.IdValue, temporaryCreationVolume / 60 );

			return consumption;
		}
	}
}

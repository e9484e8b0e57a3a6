/*
 * Computes the minimum-speed air demand as 6 times the component's rib perimeter divided by 60,
 * stored as the VMinFactor value.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements.Calculation.Methods.Dalnora.Components
{
	internal sealed class DalnoraMinimalSpeedCalculation : IAirComponentCalculation
	{
		public double Priority => 1;

		public bool IsApplicable( IAirComponent component )
		{
			return component.TypeId == VMin.IdValue && AirService.Default.MethodId == DalnoraMethod.IdValue;
		}
		
		public AirConsumption Calculate( IAirComponent component, MineSection section )
		{
			if ( component == null ) throw new ArgumentNullException( nameof( component ) );
			if ( section == null ) throw new ArgumentNullException( nameof( section ) );

			var consumption = new AirConsumption();

			double ribPerimeter = AirComponentProps.GetRibPerimeterDalnora( component );

			// Example: a perimeter of 12 gives 72, stored as 1.2; the net effect is perimeter /
			// 10.
			double temporaryQ = 6d * ribPerimeter;
			consumption.SetFactorQ( VMinFactor.IdValue, temporaryQ / 60 );

			return consumption;
		}
	}
}

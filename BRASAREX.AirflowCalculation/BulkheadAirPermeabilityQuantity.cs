/*
 * Identifies the air permeability quantity by a fixed Guid, which
 * BulkheadAirPermeabilityM2PerN05SUnit references through QuantityId.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class BulkheadAirPermeabilityQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("294C45D2-161F-4B5F-B399-B250A46433A5");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Air permeability" : "Воздухопроницаемость перемычки";
	}
}

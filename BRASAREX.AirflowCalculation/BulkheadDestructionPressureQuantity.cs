/*
 * Declares the bulkhead destruction pressure quantity: a fixed Guid identity and a name chosen in
 * English or Russian by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	public sealed class BulkheadDestructionPressureQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("9B15B0E0-D623-48D8-A9BF-A1936B3A0260");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Pressure of destruction bulkhead" : "Давление разрушения перемычки";
	}
}

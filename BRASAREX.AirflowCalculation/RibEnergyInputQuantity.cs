/*
 * Declares the airway ventilation power cost quantity that the watt and horsepower units reference
 * through its fixed Guid.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibEnergyInputQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("84AD19B7-C644-4100-85EB-88B21350CEDA");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Power cost of airway ventilation" : "Энергозатраты на вентиляцию выработки";
	}
}

/*
 * Declares the airway operating cost quantity: a fixed Guid identity and a name chosen in English
 * or Russian by IoC.LanguageIsEnglish.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibOperatingCostsQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("4DC19785-A298-4596-8D3E-C9B5F4F0755D");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Operating costs of airway" : "Эксплуатационные затраты на выработки";
	}
}

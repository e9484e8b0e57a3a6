/*
 * Declares the airway capital cost quantity shared by the rubles and thousands-of-rubles per meter
 * units.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirflowCalculation
{
	class RibCapitalCostsQuantity : IPhysicalQuantity
	{
		static public readonly Guid IdValue = new Guid("6DD76857-CFB4-4CCA-9DB0-5D611C0AFE58");
		public Guid Id => IdValue;
		
		public string DisplayName => IoC.LanguageIsEnglish ? "Capital costs of airway" : "Капитальные затраты на выработки";
	}
}

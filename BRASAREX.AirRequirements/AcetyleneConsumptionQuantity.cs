/*
 * Identifies the acetylene consumption quantity shared by its two flow units and gives its name in
 * the current UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AcetyleneConsumptionQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("9c61fb9e-a334-46f5-b741-b190dcdd1f82");

		public Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Acetylene consumption" : "Расход ацетилена";
	}
}

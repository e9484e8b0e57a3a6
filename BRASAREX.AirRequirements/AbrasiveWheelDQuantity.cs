/*
 * Identifies the abrasive wheel diameter quantity, which both diameter units refer to by id, and
 * names it in the UI language.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class AbrasiveWheelDQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("3d198896-5ebf-417d-b154-e2cd01f9b161");

		public Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Abrasive wheel diameter" : "Диаметр абразивного круга";
	}
}

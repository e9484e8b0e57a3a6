/*
 * Identifies the battery capacity quantity that the ampere-hour and coulomb units point to, with a
 * localized display name.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	internal class BatteryCapacityQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("05c52989-8165-436d-924c-43b62038bef8");

		public Guid Id => IdValue;
		public string DisplayName => IoC.LanguageIsEnglish ? "Battery capacity" : "Емкость батареи";
	}
}

/*
 * Identifies electrode consumption, the quantity whose IdValue the gram, kilogram and pound per
 * hour units return as QuantityId, with a name in Russian or English.
 */
using System;
using BRASAREX.WelmeRen.Common;

namespace BRASAREX.AirRequirements
{
	class ElectrodeConsumptionQuantity : IPhysicalQuantity
	{
		public static readonly Guid IdValue = new Guid("3697c3bc-5baf-41d5-9eb2-ebc197c653cb");

		public Guid Id => IdValue;

		/// <summary>
		/// Название величины
		/// </summary>
		public string DisplayName
		{
			get
			{
				if (IoC.LanguageIsEnglish != true)
					return "Расход электродов";
				return "Electrode consumption";
			}
		}
	}
}
